/*
 * Tests a channel record's repeater bit, power, bandwidth, code lists and copying, each on a
 * freshly opened layout. Channels are ChannelBlock records numbered from 0. Put and PutIndex set
 * the stage without running any function. Set and Copy go through Document, whose bound Valid or
 * Copy functions may change other fields. The tests read back values, list indexes and the
 * Visible, Editable, Applicable and Choices results, and call Check to see which fields fail the
 * whole-codeplug check.
 */
using Pritatro.CommonTool.DL;
using Xunit;
using static BL.Nome.Tests.Codeplug;

namespace BL.Nome.Tests
{
    // A channel's repeater, power, bandwidth and codes, and copying into it.
    public class ChannelTests
    {
        [Fact]
        public void RepeaterMovesTxOffRxAndOffClearsTalkaroundScan()
        {
            Document d = Open();
            // The transmit index isn't fixed: record 0 ends on 1 and record 3 on 0.
            d.Set(Chan + "0/repeater", "true");
            Assert.Equal(1, d.Index(Chan + "0/freq_ndx1"));
            d.Set(Chan + "3/repeater", "true");
            Assert.Equal(0, d.Index(Chan + "3/freq_ndx1"));

            Assert.True(d.At(Chan + "0/talkaround_scan").Applicable);
            Assert.False(d.At(Chan + "0/repeater_mode_str").Visible);
            // Put sets talkaround_scan without running anything, so only the repeater edit that
            // follows can clear it.
            d.Put(Chan + "0/talkaround_scan", "true");
            d.Set(Chan + "0/repeater", "false");
            Assert.Equal("false", d.Get(Chan + "0/talkaround_scan"));
            Assert.False(d.At(Chan + "0/talkaround_scan").Applicable);
            Assert.True(d.At(Chan + "0/repeater_mode_str").Visible);
        }

        [Fact]
        public void RepeaterNeedsTwoFrequenciesAndItsFeature()
        {
            Document d = Open();
            Assert.True(d.At(Chan + "0/repeater").Editable);
            // With max_valid_freqs at 1, the repeater bit is read-only, which ties it to needing
            // two valid frequencies.
            d.Put(Writable + "max_valid_freqs", "1");
            Assert.False(d.At(Chan + "0/repeater").Editable);

            Assert.True(d.At(Chan + "0/talkaround_scan").Visible);
            // Turning the repeater feature off hides the whole transmit group as well as the
            // talkaround scan. Once it is back, talkaround_scan still hides when its own enable
            // bit is false.
            d.Put(Ergo + "disable_repeater_feature", "true");
            foreach (string name in new[] { "repeater", "freq_ndx1", "tx_bw", "code1", "power", "talkaround_scan" })
                Assert.False(d.At(Chan + "0/" + name).Visible);
            d.Put(Ergo + "disable_repeater_feature", "false");
            d.Put(Writable + "talkaround_scan_enable", "false");
            Assert.False(d.At(Chan + "0/talkaround_scan").Visible);

            // Power control off hides both power fields on the channel.
            d.Put(Ergo + "power_cntrl_enabled", "false");
            Assert.False(d.At(Chan + "0/talkaround_power").Visible);
            Assert.False(d.At(Chan + "0/power").Visible);
        }

        [Fact]
        public void ApplicabilityFollowsTheRepeaterBitAndTheChannelsDisable()
        {
            Document d = Open();
            // On a fresh record 0 the repeater bit is off, so every transmit field starts not
            // applicable. A plain Put turning it on flips them all, since Applicable is computed
            // on each read.
            string[] txFields = { "freq_ndx1", "tx_bw", "power", "code1" };
            foreach (string name in txFields)
                Assert.False(d.At(Chan + "0/" + name).Applicable);
            d.Put(Chan + "0/repeater", "true");
            foreach (string name in txFields)
                Assert.True(d.At(Chan + "0/" + name).Applicable);

            // A disabled channel makes each listed field not applicable, the repeater bit
            // included.
            d.Put(Chan + "0/disable_channel", "true");
            foreach (string name in new[] { "freq_ndx0", "freq_ndx1", "rx_bw", "repeater", "talkaround_power", "code0",
                                            "repeater_mode_str", "talkaround_scan", "scramble_code", "auto_scan" })
                Assert.False(d.At(Chan + "0/" + name).Applicable);
        }

        [Fact]
        public void ChannelPowerAndBandwidthAreEditableOnlyWhereTheFrequencyLeavesThem()
        {
            Document d = Open();
            Assert.False(d.At(Chan + "0/talkaround_power").Editable);
            Assert.False(d.At(Chan + "0/rx_bw").Editable);
            // Channel 0's power and receive bandwidth become editable only once frequency record 0
            // is set to the channel-level entries.
            d.Put(Freq + "0/power_level", "TChannelHigh");
            d.Put(Freq + "0/bandwidth", "TChannel25K");
            Assert.True(d.At(Chan + "0/talkaround_power").Editable);
            Assert.True(d.At(Chan + "0/rx_bw").Editable);
            Assert.False(d.At(Chan + "1/power").Editable);
            // Pointing channel 1's transmit frequency at frequency record 0 makes its transmit
            // power and bandwidth editable.
            d.PutIndex(Chan + "1/freq_ndx1", 0);
            Assert.True(d.At(Chan + "1/power").Editable);
            Assert.True(d.At(Chan + "1/tx_bw").Editable);
        }

        [Fact]
        public void CodeChoicesForNewFirmware()
        {
            // The new firmware list has 220 entries: "No PL" at 0, then labels that start with
            // their own index. The spot checks sit at the boundaries 121/122 and 213/214, and at
            // the last entry, 219.
            string[] codes = Open().At(Chan + "0/code0").Choices;
            Assert.Equal(220, codes.Length);
            Assert.Equal("No PL", codes[0]);
            Assert.Equal("1 - 67.0 Hz", codes[1]);
            Assert.Equal("39 - DPL 023", codes[39]);
            Assert.Equal("121 - DPL 754", codes[121]);
            Assert.Equal("122 - Custom PL (100.0 Hz)", codes[122]);
            Assert.Equal("128 - Inv DPL 37", codes[128]);
            Assert.Equal("213 - Inv DPL 123", codes[213]);
            Assert.Equal("214 - Custom DPL (027)", codes[214]);
            Assert.Equal("219 - Custom DPL (123)", codes[219]);
        }

        [Fact]
        public void CodeChoicesForOldFirmwareAndASmallerMaximum()
        {
            // The older firmware stops at entry 121, giving 122 entries. A maxCodes of 150 gives
            // 151 entries, because entry 0 comes on top of codes 1 to 150.
            Document d = Open(firmware: "R01.06.30");
            string[] codes = d.At(Chan + "0/code0").Choices;
            Assert.Equal(122, codes.Length);
            Assert.Equal("121 - DPL 754", codes[121]);

            d = Open();
            d.Put(Ergo + "maxCodes", "150");
            codes = d.At(Chan + "0/code1").Choices;
            Assert.Equal(151, codes.Length);
            Assert.Equal("149 - Inv DPL 58", codes[149]);
            Assert.Equal("150 - Inv DPL 60", codes[150]);
        }

        [Fact]
        public void CodeOutOfRangeFailsOnlyOnAnActiveChannel()
        {
            Document d = Open();
            // Index 500 lies past every list, so both fields fail their own index check. Only
            // record 0's failure is expected, because the test name treats record 10 as inactive.
            // Assert.Single also proves that nothing else in the fresh layout fails.
            d.PutIndex(Chan + "0/code0", 500);
            d.PutIndex(Chan + "10/code1", 500);
            Assert.Equal(Chan + "0/code0", Assert.Single(d.Check()).FullName);
        }

        [Fact]
        public void CopyIntoRepeater()
        {
            Document d = Open();
            d.Put(Chan + "1/repeater_mode_str", "TRepeater");
            // The repeater's Copy function reads a repeater_mode_str source: TRepeater gives true,
            // and record 2's unchanged mode string gives false.
            d.Copy(d.At(Chan + "0/repeater"), d.At(Chan + "1/repeater_mode_str"));
            Assert.Equal("true", d.Get(Chan + "0/repeater"));
            d.Copy(d.At(Chan + "0/repeater"), d.At(Chan + "2/repeater_mode_str"));
            Assert.Equal("false", d.Get(Chan + "0/repeater"));

            // A bool source is copied as a value, and the repeater's check runs on it.
            d.Copy(d.At(Chan + "2/repeater"), d.At(Chan + "1/repeater"));
            // Copy falls back to Edit when the Copy function returns false, so the repeater's
            // Valid runs just as in a user edit. For record 2, that check set freq_ndx1 to 3.
            Assert.Equal("false", d.Get(Chan + "2/repeater"));
            d.Put(Chan + "1/repeater", "true");
            d.Copy(d.At(Chan + "2/repeater"), d.At(Chan + "1/repeater"));
            Assert.Equal("true", d.Get(Chan + "2/repeater"));
            Assert.Equal(3, d.Index(Chan + "2/freq_ndx1"));
        }
    }
}
