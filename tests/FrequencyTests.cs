/*
 * Checks how the codeplug document handles the frequency table and the channels that point into
 * it. Each test opens a model's codeplug, edits paths built from the Freq and Chan prefixes plus a
 * record index, and reads values, flags and warnings back. Put writes a value straight in. Set
 * applies the edit rules: it can refuse an edit, keeping the old value or returning false, force
 * related fields, and leave a Warning key. Channel fields freq_ndx0 and freq_ndx1 hold zero-based
 * indexes into the table. Rx picks drive talkaround power and rx_bw, while Tx picks drive power
 * and tx_bw.
 */
using Pritatro.CommonTool.DL;
using Xunit;
using static BL.Nome.Tests.Codeplug;

namespace BL.Nome.Tests
{
    // The frequency table and the channels' Rx and Tx frequencies.
    public class FrequencyTests
    {
        [Fact]
        public void FrequencyValueIsBoundByStartAndStop()
        {
            Document d = Open("NML1");
            d.Put("/root/ModelBlock/stop_freq", "470000000");
            // Raising stop_freq with Put sets the upper end, while the lower bound stays
            // 136000000.
            Assert.Equal(136000000, ((RangeField)d.At(Freq + "0/freqValue")).Min);
            // The upper bound is inclusive: 470000001, one above stop_freq, is refused, while
            // 470000000 itself is accepted.
            Assert.False(d.Set(Freq + "0/freqValue", "470000001"));
            Assert.True(d.Set(Freq + "0/freqValue", "470000000"));
        }

        [Theory]
        [InlineData("NMA4", false)] // IRNA needs the RF unlock, which stays locked
        [InlineData("NMM1", false)]
        [InlineData("NMP1", false)]
        [InlineData("NMP2", true)]
        [InlineData("NML1", true)]
        public void FrequencyValueIsEditablePerSeriesAndRegion(string model, bool editable)
        {
            // Editability of freqValue is decided by the model opened, with no edit needed first.
            Assert.Equal(editable, Open(model).At(Freq + "0/freqValue").Editable);
        }

        [Theory]
        [InlineData("NMP1", false)] // a MUR series
        [InlineData("NMP2", false)] // IRPCR needs the RF unlock
        [InlineData("NMA4", false)]
        [InlineData("NML1", true)]
        public void BandwidthIsEditablePerRegion(string model, bool editable)
        {
            Assert.Equal(editable, Open(model).At(Freq + "0/bandwidth").Editable);
        }

        [Fact]
        public void TwoWattFrequencyForcesHighPowerOnTwoWattModels()
        {
            // Put stages TLow on both fields without rules, so only the Set of 462762500 that
            // follows can raise both to THigh and leave T2WFreqConfirm.
            Document d = Open("NMA4");
            d.Put(Freq + "1/power_level", "TLow");
            d.Put(Chan + "1/talkaround_power", "TLow");
            d.Set(Freq + "1/freqValue", "462762500");
            Assert.Equal("THigh", d.Get(Freq + "1/power_level"));
            Assert.Equal("THigh", d.Get(Chan + "1/talkaround_power"));
            Assert.Equal("T2WFreqConfirm", d.Warning);

            // The same edit on NMA1 keeps TLow and leaves no warning, so the forcing depends on
            // the model.
            d = Open("NMA1");
            d.Put(Freq + "1/power_level", "TLow");
            d.Set(Freq + "1/freqValue", "462762500");
            Assert.Equal("TLow", d.Get(Freq + "1/power_level"));
            Assert.Null(d.Warning);
        }

        [Fact]
        public void MursFrequencyIsRefusedOnIsnanome()
        {
            Document d = Open("NMA1");
            // Set refuses 151820000 on NMA1, keeps 462562500 and reports TInvalidFreq.
            d.Set(Freq + "0/freqValue", "151820000");
            Assert.Equal("462562500", d.Get(Freq + "0/freqValue"));
            Assert.Equal("TInvalidFreq", d.Warning);

            // Put bypasses that rule, so Check must then report exactly one problem, on this very
            // field.
            d.Put(Freq + "0/freqValue", "151820000");
            Assert.Equal(Freq + "0/freqValue", Assert.Single(d.Check()).FullName);

            d = Open("NML1");
            // NML1 accepts the same value.
            d.Set(Freq + "0/freqValue", "151820000");
            Assert.Equal("151820000", d.Get(Freq + "0/freqValue"));
        }

        [Fact]
        public void FrequencyPowerAndBandwidthSyncTheChannelsUsingThem()
        {
            Document d = Open("NML1");
            // Channel 3's Rx now points at frequency 2 while its Tx is left alone, so the power
            // edit reaches its talkaround power but not its power. Channel 2 follows on both
            // sides, and channel 1 stays THigh.
            d.PutIndex(Chan + "3/freq_ndx0", 2);
            d.Set(Freq + "2/power_level", "TLow");
            Assert.Equal("TLow", d.Get(Chan + "2/talkaround_power"));
            Assert.Equal("TLow", d.Get(Chan + "2/power"));
            Assert.Equal("TLow", d.Get(Chan + "3/talkaround_power"));
            Assert.Equal("THigh", d.Get(Chan + "3/power"));
            Assert.Equal("THigh", d.Get(Chan + "1/talkaround_power"));

            // TChannel25K reaches channel 2's rx_bw and tx_bw as T25K. Channel 3's tx_bw stays
            // T12_5K because only its Rx uses frequency 2.
            d.Set(Freq + "2/bandwidth", "TChannel25K");
            Assert.Equal("T25K", d.Get(Chan + "2/rx_bw"));
            Assert.Equal("T25K", d.Get(Chan + "2/tx_bw"));
            Assert.Equal("T12_5K", d.Get(Chan + "3/tx_bw"));
            // The frequency's compander turns on at 25 kHz and off again once the bandwidth is
            // back at 12.5 kHz.
            Assert.Equal("TOn", d.Get(Freq + "2/compander_lle_mode"));
            d.Set(Freq + "2/bandwidth", "TChannel12_5K");
            Assert.Equal("TOff", d.Get(Freq + "2/compander_lle_mode"));

            // On a 2 W model a 2 W frequency's power stays high.
            d = Open("NMA4");
            // Put places the 2 W frequency first, so the Set of TLow is the edit being refused.
            d.Put(Freq + "2/freqValue", "462762500");
            d.Set(Freq + "2/power_level", "TLow");
            Assert.Equal("THigh", d.Get(Freq + "2/power_level"));
            Assert.Equal("T2WFreqConfirm", d.Warning);
        }

        [Fact]
        public void CompanderIsNotEditableAt25Khz()
        {
            Document d = Open("NML1");
            Assert.True(d.At(Freq + "0/compander_lle_mode").Editable);
            // The compander starts editable on NML1 and locks once the bandwidth is T25K; on NMA4
            // it is locked as opened.
            d.Put(Freq + "0/bandwidth", "T25K");
            Assert.False(d.At(Freq + "0/compander_lle_mode").Editable);
            Assert.False(Open("NMA4").At(Freq + "0/compander_lle_mode").Editable);
        }

        [Fact]
        public void ChannelFrequencyChoicesAreNumberedWithTheTwoWattNote()
        {
            Document d = Open("NMA4");
            d.Put(Freq + "3/freqValue", "462762500");
            // Each choice is the one-based record number and the frequency in MHz with six
            // decimals. For example, 462762500 at record 3 becomes "4 - 462.762500", with "(2 W)"
            // appended on NMA4.
            Assert.Equal(new[] { "1 - 462.562500", "2 - 462.587500", "3 - 462.612500", "4 - 462.762500(2 W)" },
                d.At(Chan + "0/freq_ndx0").Choices);
            // Region code 01 drops the note, checked here on the Tx list.
            d.Put("/root/ModelBlock/regionCode", "01");
            Assert.Equal("4 - 462.762500", d.At(Chan + "0/freq_ndx1").Choices[3]);

            d = Open("NMA1");
            d.Put(Freq + "3/freqValue", "462762500");
            // NMA1 shows no note for the same frequency.
            Assert.Equal("4 - 462.762500", d.At(Chan + "0/freq_ndx0").Choices[3]);
        }

        [Fact]
        public void RxEditSetsTalkaroundPowerAndRxBandwidth()
        {
            Document d = Open();
            d.Put(Freq + "2/power_level", "TChannelLow");
            d.Put(Freq + "2/bandwidth", "TChannel25K");
            // Picking "3 - 462.612500" selects record 2, whose TChannelLow and TChannel25K arrive
            // on the channel as TLow and T25K. Power stays THigh because the Tx pick was not
            // edited.
            d.Set(Chan + "0/freq_ndx0", "3 - 462.612500");
            Assert.Equal("TLow", d.Get(Chan + "0/talkaround_power"));
            Assert.Equal("T25K", d.Get(Chan + "0/rx_bw"));
            Assert.Equal("THigh", d.Get(Chan + "0/power"));

            d.Put(Freq + "3/power_level", "TChannelHigh");
            // Record 3 with TChannelHigh gives THigh.
            d.Set(Chan + "0/freq_ndx0", "4 - 462.637500");
            Assert.Equal("THigh", d.Get(Chan + "0/talkaround_power"));
        }

        [Fact]
        public void RepeaterEditThatMakesRxAndTxEqualMovesTxOnWrapping()
        {
            Document d = Open();
            d.Put(Chan + "0/repeater", "true");
            d.PutIndex(Chan + "0/freq_ndx1", 1);
            // "2 - 462.587500" is index 1, the same as the Tx set just above. On a repeater
            // channel the Tx therefore moves on to index 2 with TTxFreqChangedWarning.
            d.Set(Chan + "0/freq_ndx0", "2 - 462.587500");
            Assert.Equal(2, d.Index(Chan + "0/freq_ndx1"));
            Assert.Equal("TTxFreqChangedWarning", d.Warning);

            // Picking the Rx's own index for the Tx likewise ends at index 2.
            d.Set(Chan + "0/freq_ndx1", "2 - 462.587500");
            Assert.Equal(2, d.Index(Chan + "0/freq_ndx1"));

            d.PutIndex(Chan + "0/freq_ndx1", 3);
            // With the Tx at 3, an Rx pick of index 3 pushes the Tx past the last entry, and it
            // wraps to 0.
            d.Set(Chan + "0/freq_ndx0", "4 - 462.637500");
            Assert.Equal(0, d.Index(Chan + "0/freq_ndx1"));

            // In copy mode the copied Rx keeps the channel's Tx.
            d.Put(Chan + "1/repeater", "true");
            d.PutIndex(Chan + "1/freq_ndx1", 2);
            // After the copy, channel 1's Rx equals its Tx at index 2, yet the Tx is not moved and
            // no warning is left.
            d.Copy(d.At(Chan + "1/freq_ndx0"), d.At(Chan + "2/freq_ndx0"));
            Assert.Equal(2, d.Index(Chan + "1/freq_ndx0"));
            Assert.Equal(2, d.Index(Chan + "1/freq_ndx1"));
            Assert.Null(d.Warning);
        }

        [Fact]
        public void TxEditSetsPowerAndTxBandwidth()
        {
            Document d = Open();
            d.Put(Freq + "1/power_level", "TLow");
            d.Put(Freq + "1/bandwidth", "T25K");
            d.Put(Chan + "0/repeater", "true");
            // The pick "1 - 462.562500" is index 0 but ends at index 1 with the warning, so it
            // collided with the Rx. Power and tx_bw then come from record 1, staged by Put above.
            d.Set(Chan + "0/freq_ndx1", "1 - 462.562500");
            Assert.Equal(1, d.Index(Chan + "0/freq_ndx1"));
            Assert.Equal("TTxFreqChangedWarning", d.Warning);
            Assert.Equal("TLow", d.Get(Chan + "0/power"));
            Assert.Equal("T25K", d.Get(Chan + "0/tx_bw"));
        }
    }
}
