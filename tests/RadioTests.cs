/*
 * Checks the radio-wide settings of an opened codeplug. It confirms that every listed model passes
 * Check as opened, that feature bits and the display flag show or hide dependent fields, and that
 * Set on certain fields writes derived flags and limits. Each test opens a fresh document, stages
 * state with Put, runs rules with Set, then reads values, Visible flags and Choices back.
 */
using System.Linq;
using Pritatro.CommonTool.DL;
using Xunit;
using static BL.Nome.Tests.Codeplug;

namespace BL.Nome.Tests
{
    // The radio-wide settings: what its features show, and the fields that set others.
    public class RadioTests
    {
        [Theory]
        [InlineData("NMA4")]
        [InlineData("NMA1")]
        [InlineData("NMM1")]
        [InlineData("NMP1")]
        [InlineData("NMP2")]
        [InlineData("NML1")]
        public void EachModelOpensAndItsCodeplugPasses(string model)
        {
            // Check on the codeplug as opened must report no problems for any of the listed
            // models.
            Assert.Empty(Open(model).Check());
        }

        [Fact]
        public void SettingsFollowTheRadiosFeatures()
        {
            // Each row pairs a bit with the field it controls. shownWhenSet tells whether "true"
            // shows the field, as for an enable bit, or hides it, as for a disable bit.
            Document d = Open();
            (string bit, string field, bool shownWhenSet)[] features =
            {
                (Ergo + "isDisplay", Dyn + "pwrup_text", true),
                (Ergo + "isDisplay", Dyn + "backlight", true),
                (Ergo + "disable_busy_led_mode", Dyn + "busy_led", false),
                (Ergo + "factory_reset_disable", Dyn + "factory_reset", false),
                (Ergo + "disable_battery_save_feature", Dyn + "battery_save", false),
                (Ergo + "disable_time_out_timer", Dyn + "tx_timeout", false),
                (Ergo + "enable_reverse_burst", Dyn + "reverse_burst", true),
                (Ergo + "disable_keypad_lock_feature", Dyn + "keypad_lock", false),
                (Ergo + "disable_vox_feature", Dyn + "vox_level", false),
                (Ergo + "disable_ivox_feature", Dyn + "ivox_level", false),
                (Writable + "voice_chip_enable", Dyn + "language", true),
                (Ergo + "disable_roger_beep_feature", Dyn + "roger_beep", false),
                (Ergo + "disable_keypad_beep_feature", Dyn + "keypad_beep", false),
                (Ergo + "customPLVisible", Dyn + "custom_pl3", true),
                (Ergo + "customDPLVisible", Dyn + "custom_dpl3", true),
                (Ergo + "disable_scramble_feature", Chan + "0/scramble_code", false),
            };
            foreach (var (bit, field, shownWhenSet) in features)
            {
                d.Put(bit, "true");
                Assert.Equal(shownWhenSet, d.At(field).Visible);
                d.Put(bit, "false");
                Assert.Equal(!shownWhenSet, d.At(field).Visible);
                // Each bit is left at the value that shows its field, so later rows and the checks
                // after the loop start with every feature on. isDisplay appears twice and must end
                // true here.
                d.Put(bit, shownWhenSet ? "true" : "false");
            }

            // Keypad lock needs the display too; auto scan is offered only without one.
            Assert.False(d.At(Chan + "0/auto_scan").Visible);
            // Turning the display off hides keypad lock even though its own bit was left enabling
            // it. It also shows auto scan until scan mode is disabled.
            d.Put(Ergo + "isDisplay", "false");
            Assert.False(d.At(Dyn + "keypad_lock").Visible);
            Assert.True(d.At(Chan + "0/auto_scan").Visible);
            d.Put(Ergo + "disable_scan_mode", "true");
            Assert.False(d.At(Chan + "0/auto_scan").Visible);
        }

        [Fact]
        public void BacklightChoiceSetsBacklightEnabled()
        {
            Document d = Open();
            // Set returns true, and backlight_enabled is written as the string "false" for TOff
            // and "true" for TOn.
            Assert.True(d.Set(Dyn + "backlight", "TOff"));
            Assert.Equal("false", d.Get(Dyn + "backlight_enabled"));
            d.Set(Dyn + "backlight", "TOn");
            Assert.Equal("true", d.Get(Dyn + "backlight_enabled"));
        }

        [Fact]
        public void ScrambleButtonSetsScrambleDis()
        {
            Document d = Open();
            // The flag is the inverse of the choice: TOff writes "true".
            d.Set(Dyn + "scramble_button", "TOff");
            Assert.Equal("true", d.Get(Dyn + "scramble_dis"));
            d.Set(Dyn + "scramble_button", "TOn");
            Assert.Equal("false", d.Get(Dyn + "scramble_dis"));
        }

        [Fact]
        public void NumberOfFrequenciesSetsItsFlagsAndOneClearsEveryRepeater()
        {
            Document d = Open();
            d.Put(Chan + "2/repeater", "true");
            d.Put(Chan + "15/repeater", "true");
            // Eight frequencies clear addFrequencyEn and set deleteFrequencyEn, leaving repeater
            // flags as they were.
            d.Set(Writable + "max_valid_freqs", "8");
            Assert.Equal("false", d.Get("/root/ModelBlock/addFrequencyEn"));
            Assert.Equal("true", d.Get("/root/ModelBlock/deleteFrequencyEn"));
            Assert.Equal("true", d.Get(Chan + "2/repeater"));

            // Dropping to one frequency flips both flags and clears repeater on every channel that
            // had it, here channels 2 and 15.
            d.Set(Writable + "max_valid_freqs", "1");
            Assert.Equal("true", d.Get("/root/ModelBlock/addFrequencyEn"));
            Assert.Equal("false", d.Get("/root/ModelBlock/deleteFrequencyEn"));
            Assert.Equal("false", d.Get(Chan + "2/repeater"));
            Assert.Equal("false", d.Get(Chan + "15/repeater"));
        }

        [Fact]
        public void NumberOfChannelsIsBoundByMaxChannelsAndSetsItsFlags()
        {
            Document d = Open();
            // Put lowers maxChannels to 8 without rules. Set then accepts 8, refuses 9 with false
            // and keeps 8.
            d.Put(Ergo + "maxChannels", "8");
            Assert.True(d.Set(Dyn + "number_channels", "8"));
            Assert.Equal("false", d.Get(Dyn + "addChannelEn"));
            Assert.False(d.Set(Dyn + "number_channels", "9"));
            Assert.Equal("8", d.Get(Dyn + "number_channels"));

            // At one channel, adding is enabled and deleting is disabled.
            d.Set(Dyn + "number_channels", "1");
            Assert.Equal("true", d.Get(Dyn + "addChannelEn"));
            Assert.Equal("false", d.Get(Dyn + "deleteChannelEn"));
        }

        [Fact]
        public void CallToneScrambleCodeAndScanListChoices()
        {
            Document d = Open();
            // The choices are "Off" followed by one entry per tone; with max_call_tones at 0, only
            // "Off" remains.
            Assert.Equal(new[] { "Off", "Tone 1", "Tone 2", "Tone 3", "Tone 4", "Tone 5" }, d.At(Dyn + "call_tone").Choices);
            d.Put(Ergo + "max_call_tones", "0");
            Assert.Equal(new[] { "Off" }, d.At(Dyn + "call_tone").Choices);

            // Scramble code offers "Off" followed by three codes.
            Assert.Equal(new[] { "Off", "Code 1", "Code 2", "Code 3" }, d.At(Chan + "0/scramble_code").Choices);

            // The scan list keeps disabled channels, in record order.
            d.Put(Chan + "1/disable_channel", "true");
            Assert.Equal(new[] { "Channel 1", "Channel 2", "Channel 3", "Channel 4" }, d.At(Dyn + "scanList").Choices);
        }
    }
}
