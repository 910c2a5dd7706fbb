/*
 * Tests the Nome layout's programmable buttons, preset channels and channel disabling. Each test
 * opens a fresh document for NMA4 on firmware R02.01.00, so no state carries between tests. Put
 * sets up conditions without running any function. Set goes through Document.Edit, which runs the
 * field's Valid function and undoes a failed edit. Copy runs the target's Copy function with
 * IsInCopyMode on. The tests then read the computed Choices, Visible, Editable and Applicable,
 * which call their bound functions on every read, together with the Warning key left behind.
 */
using Pritatro.CommonTool.DL;
using Xunit;
using static BL.Nome.Tests.Codeplug;

namespace BL.Nome.Tests
{
    // The programmable buttons, the preset channels and disabling a channel.
    public class ButtonTests
    {
        [Fact]
        public void ButtonChoicesDropWhatTheFeaturesDisable()
        {
            Document d = Open();
            // Button 5 starts with ten choices. The preset assertions pin exclusions on buttons B
            // and 6 that already hold before any feature is turned off.
            Assert.Equal(10, d.At(Dyn + "ergoBtn5").Choices.Length);
            Assert.DoesNotContain("TPreset1Btn", d.At(Dyn + "ergoBtnB").Choices);
            Assert.DoesNotContain("TPreset2Btn", d.At(Dyn + "ergoBtn6").Choices);

            // Only the computed Choices react to these Puts. With power control and the display
            // off as well, button 5 keeps just the no-function entry and the two presets, in that
            // order.
            foreach (string bit in new[] { "disable_repeater_feature", "disable_scramble_feature", "call_feature_disable", "disable_scan_mode", "monitor_feature_disable" })
                d.Put(Ergo + bit, "true");
            d.Put(Ergo + "power_cntrl_enabled", "false");
            d.Put(Ergo + "isDisplay", "false");
            Assert.Equal(new[] { "TNoBtn", "TPreset1Btn", "TPreset2Btn" }, d.At(Dyn + "ergoBtn5").Choices);
            // Backlight needs both the display and backlight_button_enabled: it comes back with
            // the display and goes again without the other.
            d.Put(Ergo + "isDisplay", "true");
            Assert.Contains("TBacklightBtn", d.At(Dyn + "ergoBtn5").Choices);
            d.Put(Ergo + "backlight_button_enabled", "false");
            Assert.DoesNotContain("TBacklightBtn", d.At(Dyn + "ergoBtn5").Choices);
        }

        [Fact]
        public void AFunctionHeldByAnotherButton()
        {
            Document d = Open();
            // Edit runs Valid here. The test expects the duplicate to be refused, so Edit restores
            // button 6's earlier TScanBtn through RestoreLegacyValue, and the key TDuplicatedBtn
            // is left in Warning.
            d.Set(Dyn + "ergoBtn6", "TPreset1Btn");
            Assert.Equal("TScanBtn", d.Get(Dyn + "ergoBtn6"));
            Assert.Equal("TDuplicatedBtn", d.Warning);

            // In copy mode the copied function wins and the other button is cleared.
            d.Copy(d.At(Dyn + "ergoBtn6"), d.At(Dyn + "ergoBtnB"));
            // Button B held TMonitorBtn before the copy. Document.Copy clears Warning first, and
            // the expected null shows that the move raised no duplicate warning.
            Assert.Equal("TMonitorBtn", d.Get(Dyn + "ergoBtn6"));
            Assert.Equal("TNoBtn", d.Get(Dyn + "ergoBtnB"));
            Assert.Null(d.Warning);

            // A hidden button that holds it is cleared.
            d.Put(Ergo + "isDisplay", "false");
            // Here the edit on B is kept rather than undone as in the first step, and button 6
            // drops to TNoBtn.
            d.Set(Dyn + "ergoBtnB", "TMonitorBtn");
            Assert.Equal("TMonitorBtn", d.Get(Dyn + "ergoBtnB"));
            Assert.Equal("TNoBtn", d.Get(Dyn + "ergoBtn6"));
        }

        [Fact]
        public void SubListFollowsTheButtonsFunctionAndMirrorsThePreset()
        {
            Document d = Open();
            // With no function on button A, its subtitle is empty and its sub-list sits at index
            // 0, hidden, offering one empty entry.
            d.Set(Dyn + "ergoBtnA", "TNoBtn");
            Assert.Equal("", d.Get(Dyn + "ergoBtnSubTitleA"));
            Assert.Equal(0, d.Index(Dyn + "ergoBtnSubA"));
            Assert.False(d.At(Dyn + "ergoBtnSubA").Visible);
            Assert.Equal(new[] { "" }, d.At(Dyn + "ergoBtnSubA").Choices);

            d.Set(Dyn + "ergoBtnB", "TPreset2Btn");
            Assert.Equal("TPresetCh2", d.Get(Dyn + "ergoBtnSubTitleB"));
            Assert.Equal("Channel 2", d.Get(Dyn + "ergoBtnSubB"));
            Assert.True(d.At(Dyn + "ergoBtnSubB").Visible);
            Assert.Equal(new[] { "Channel 1", "Channel 2", "Channel 3", "Channel 4" }, d.At(Dyn + "ergoBtnSubB").Choices);

            // The sub-list writes through: picking Channel 4 on button B's sub-list changes
            // preset_channels1, the second preset.
            d.Set(Dyn + "ergoBtnSubB", "Channel 4");
            Assert.Equal("Channel 4", d.Get(Dyn + "preset_channels1"));
        }

        [Fact]
        public void PresetChoicesAreTheEnabledActiveChannels()
        {
            // Records count from 0 while names count from 1, so disabling record 1 drops "Channel
            // 2". Renaming record 5 adds nothing, since the test expects only active channels.
            Document d = Open();
            d.Put(Chan + "1/disable_channel", "true");
            d.Put(Chan + "5/channelName", "Spare");
            Assert.Equal(new[] { "Channel 1", "Channel 3", "Channel 4" }, d.At(Dyn + "preset_channels0").Choices);
        }

        [Fact]
        public void DisablingAChannelMovesThePresetsAndMarksTheScanList()
        {
            Document d = Open();
            // True means Edit kept the change. The scan list string is pinned before and after
            // re-enabling.
            Assert.True(d.Set(Chan + "0/disable_channel", "true"));
            Assert.Equal("0000000000001112", d.Get(Dyn + "scanList"));
            // Preset 2 keeps Channel 2; preset 1 was on Channel 1 and falls back past it.
            Assert.Equal("Channel 3", d.Get(Dyn + "preset_channels0"));
            Assert.Equal("Channel 2", d.Get(Dyn + "preset_channels1"));
            // The sub-list index counts within its current entries. With record 0 disabled, they
            // are Channel 2, 3 and 4, so Channel 3 sits at 1. Once re-enabled, Channel 1 to 4 put
            // it at 2.
            Assert.Equal(1, d.Index(Dyn + "ergoBtnSub5"));
            Assert.Equal(0, d.Index(Dyn + "ergoBtnSubA"));
            Assert.Equal("TDisablePresetCh", d.Warning);
            Assert.False(d.At(Chan + "0/channelName").Applicable);

            // Re-enabling doesn't move preset 1 back: it stays on Channel 3.
            d.Set(Chan + "0/disable_channel", "false");
            Assert.Equal("0000000000001111", d.Get(Dyn + "scanList"));
            Assert.Equal("Channel 3", d.Get(Dyn + "preset_channels0"));
            Assert.Equal("Channel 2", d.Get(Dyn + "preset_channels1"));
            Assert.Equal(2, d.Index(Dyn + "ergoBtnSub5"));
            Assert.Null(d.Warning);
        }

        [Fact]
        public void TheLastEnabledChannelCannotBeDisabled()
        {
            Document d = Open();
            Assert.True(d.At(Chan + "0/disable_channel").Visible);
            // With records 1 to 3 disabled, record 0's disable bit turns read-only while the
            // others stay editable. Setting maxChannels to 1 then hides it altogether.
            foreach (string record in new[] { "1", "2", "3" })
                d.Put(Chan + record + "/disable_channel", "true");
            Assert.False(d.At(Chan + "0/disable_channel").Editable);
            Assert.True(d.At(Chan + "1/disable_channel").Editable);

            d.Put(Ergo + "maxChannels", "1");
            Assert.False(d.At(Chan + "0/disable_channel").Visible);
        }
    }
}
