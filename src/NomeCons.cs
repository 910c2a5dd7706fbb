/*
 * Holds static lookup tables for a radio codeplug and a helper that keeps channel records in step
 * with frequency records. PLTABLE joins the tone and code strings into one array whose position
 * serves as a list index, so index 0 is "67.0 Hz" and index 38 is "DPL 023". BtnItem maps button
 * paths and button functions to their sub lists. The two frequency checks test exact membership in
 * fixed arrays. SetRelateChannelField reads the edited field's record and list index, then walks
 * every ChannelBlock record and writes a derived index into the channels that point at that
 * frequency.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pritatro.CommonTool.DL.Interface;

namespace BL.Nome.Constants
{
    public static class NomeCons
    {
        #region PLTABLE
        // The 38 CTCSS tones, then the 83 DPL codes.
        public static readonly string[] PLTABLE =
            "67.0 71.9 74.4 77.0 79.7 82.5 85.4 88.5 91.5 94.8 97.4 100.0 103.5 107.2 110.9 114.8 118.8 123.0 127.3 131.8 136.5 141.3 146.2 151.4 156.7 162.2 167.9 173.8 179.9 186.2 192.8 203.5 210.7 218.1 225.7 233.6 241.8 250.3"
                .Split(' ').Select(tone => tone + " Hz")
                .Concat("023 025 026 031 032 043 047 051 054 065 071 072 073 074 114 115 116 125 131 132 134 143 152 155 156 162 165 172 174 205 223 226 243 244 245 251 261 263 265 271 306 311 315 331 343 346 351 364 365 371 411 412 413 423 431 432 445 464 465 466 503 506 516 532 546 565 606 612 624 627 631 632 654 662 664 703 712 723 731 732 734 743 754"
                .Split(' ').Select(code => "DPL " + code))
                .ToArray();
        #endregion

        #region BtnItem
        public static class BtnItem
        {
            // The programmable buttons; the last character names each button's ergoBtnSubX and ergoBtnSubTitleX.
            public static readonly string[] BTNLIST =
            {
                "/root/DynamicBlock/ergoBtn5",
                "/root/DynamicBlock/ergoBtn6",
                "/root/DynamicBlock/ergoBtnA",
                "/root/DynamicBlock/ergoBtnB",
            };

            // Button function -> { sub title, full path of the list that the sub list mirrors }.
            public static readonly Dictionary<string, string[]> BTNNAMETABLE = new Dictionary<string, string[]>
            {
                { "TPreset1Btn", new[] { "TPresetCh1", "/root/DynamicBlock/preset_channels0" } },
                { "TPreset2Btn", new[] { "TPresetCh2", "/root/DynamicBlock/preset_channels1" } },
            };
        }
        #endregion

        #region Frequencies
        /// <summary>
        /// Values are whole hertz and matched exactly, so 151820000 matches and 151820001 does not.
        /// </summary>
        private static readonly ulong[] MURFrequencies = { 151820000, 151880000, 151940000, 154570000, 154600000 };

        /// <summary>
        /// Two rows of seven values spaced 25000 Hz apart, starting at 462762500 and 467762500.
        /// </summary>
        private static readonly ulong[] Frequencies2w =
        {
            462762500, 462787500, 462812500, 462837500, 462862500, 462887500, 462912500,
            467762500, 467787500, 467812500, 467837500, 467862500, 467887500, 467912500,
        };

        public static bool isMURFrequency(ulong frequency)
        {
            // IndexOf returns -1 when the value is absent, so any position from 0 up means a
            // match.
            return Array.IndexOf(MURFrequencies, frequency) >= 0;
        }

        public static bool isFrequencyFor2w(ulong frequency)
        {
            return Array.IndexOf(Frequencies2w, frequency) >= 0;
        }
        #endregion

        #region SetRelateChannelField
        /// <summary>
        /// freqField is the power_level or bandwidth of a FrequencyBlock record. The channels
        /// receiving on that frequency get rxName set and those transmitting on it get txName set:
        /// the frequency's index 0 or 2 gives 0, any other gives 1.
        /// </summary>
        public static void SetRelateChannelField(INode freqField, string rxName, string txName)
        {
            // The parent record's number is this frequency's position in FrequencyBlock, and the
            // loop compares it with each channel's frequency index.
            int freqIndex = (freqField.Parent as IRecord).RecNum;
            int index = (freqField as IListField).AbsIndex;
            // For example, a field at index 2 gives 0 and a field at index 3 gives 1.
            int channelIndex = (index == 0 || index == 2) ? 0 : 1;
            IRecSet channelSet = freqField.GetSet("/root/DynamicBlock/ChannelBlock") as IRecSet;
            for (int i = 0; i < channelSet.TotalNum; i++)
            {
                // freq_ndx0 and freq_ndx1 are checked separately, so a channel that uses this
                // frequency for both gets both fields set.
                if ((channelSet[i, "freq_ndx0"] as IListField).AbsIndex == freqIndex)
                {
                    (channelSet[i, rxName] as IListField).AbsIndex = channelIndex;
                }
                if ((channelSet[i, "freq_ndx1"] as IListField).AbsIndex == freqIndex)
                {
                    (channelSet[i, txName] as IListField).AbsIndex = channelIndex;
                }
            }
        }
        #endregion
    }
}
