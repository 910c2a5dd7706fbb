/*
 * Evaluates per-field rules for a radio configuration document. Each public method takes the node
 * being checked and returns one answer about it: whether it is visible, applicable, editable or
 * valid, the choices its list shows, or a numeric bound. Nodes are reached by absolute paths under
 * /root or through the parent record, so channel rules read the shared frequency block, button
 * lists and feature flags. Valid methods correct related fields only while the node validates
 * itself, may set the document's Warning key, and then return ValidateConsInternal. Channels index
 * frequency records, preset lists index only enabled channels, and buttons mirror into paired
 * sub-button lists, so a change to one is pushed to the others here.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Pritatro.CommonTool.DL;
using Pritatro.CommonTool.DL.Interface;
using Pritatro.CommonTool.ResourceManager;
using CMT.Utility;
using BL.Nome.Constants;
using Pritatro.CommonTool.CPService;
using Pritatro.CommonTool.CpCore;

namespace BL.Nome.Constraints
{
    /// <summary>
    /// Stateless holder of the callbacks with no fields of its own, so all state lives in the
    /// document the node belongs to. Sibling fields of the same channel or frequency record are
    /// reached with Parent.GetChild or an IRecord indexer, while document-wide fields are reached
    /// with GetField and a full path.
    /// </summary>
    public static class Functions
    {
        #region NomeValidBackLight
        /// <summary>
        /// Keeps the hidden backlight_enabled flag in step with the backlight list. The selected
        /// choice string "TOff" clears it, and any other choice sets it.
        /// </summary>
        public static bool NomeValidBackLight(INode self)
        {
            // Side effects happen only when IsSelfValidating is set. In any other pass, the method
            // only returns the standard check. The other Valid methods below follow the same
            // pattern.
            if (self.IsSelfValidating)
            {
                IBoolField backlight_enabled = self.GetField("/root/DynamicBlock/backlight_enabled") as IBoolField;
                if ((self as IListField).StrValue == "TOff")
                {
                    backlight_enabled.Value = false;
                }
                else
                {
                    backlight_enabled.Value = true;
                }
            }
            return self.ValidateConsInternal(self);
        }
        #endregion

        #region NomeVisibleConstraintPwrupText
        /// <summary>
        /// Power-up text is offered only on models whose ErgoInfoBlock reports a display. The same
        /// isDisplay flag also gates the backlight, button, keypad-lock and auto-scan rules further
        /// down, so changing how it is read affects all of them.
        /// </summary>
        public static bool NomeVisibleConstraintPwrupText(INode self)
        {
            IBoolField isDisplay = self.GetField("/root/ErgoInfoBlock/isDisplay") as IBoolField;
            return isDisplay.Value;
        }
        #endregion

        #region NomeVisibleConstraintLED
        /// <summary>
        /// Most feature flags in ErgoInfoBlock are phrased as disables, so this rule and the
        /// similar ones below return the negated flag. Here a set disable_busy_led_mode hides the
        /// LED setting.
        /// </summary>
        public static bool NomeVisibleConstraintLED(INode self)
        {
            IBoolField disable_tx_led = self.GetField("/root/ErgoInfoBlock/disable_busy_led_mode") as IBoolField;
            return !disable_tx_led.Value;
        }
        #endregion

        #region NomeVisibleConstraintCPGReset
        /// <summary>
        /// The reset setting shows only while factory_reset_disable is clear.
        /// </summary>
        public static bool NomeVisibleConstraintCPGReset(INode self)
        {
            IBoolField factory_reset_disable = self.GetField("/root/ErgoInfoBlock/factory_reset_disable") as IBoolField;
            return !factory_reset_disable.Value;
        }
        #endregion

        #region NomeVisibleConstraintBatterySave
        /// <summary>
        /// Battery save is shown only while disable_battery_save_feature is clear.
        /// </summary>
        public static bool NomeVisibleConstraintBatterySave(INode self)
        {
            IBoolField battery_save_disable = self.GetField("/root/ErgoInfoBlock/disable_battery_save_feature") as IBoolField;
            return !battery_save_disable.Value;
        }
        #endregion

        #region NomeVisibleConstraintBackLight
        /// <summary>
        /// Backlight visibility uses the same isDisplay flag as the power-up text.
        /// </summary>
        public static bool NomeVisibleConstraintBackLight(INode self)
        {
            IBoolField isDisplay = self.GetField("/root/ErgoInfoBlock/isDisplay") as IBoolField;
            return isDisplay.Value;
        }
        #endregion

        #region NomeVisibleConstraintTXTimeOut
        /// <summary>
        /// The transmit time-out setting shows only while disable_time_out_timer is clear.
        /// </summary>
        public static bool NomeVisibleConstraintTXTimeOut(INode self)
        {
            IBoolField time_out_timer = self.GetField("/root/ErgoInfoBlock/disable_time_out_timer") as IBoolField;
            return !time_out_timer.Value;
        }
        #endregion

        #region NomeVisibleConstraintReverseBurst
        /// <summary>
        /// Unlike its neighbours, this flag is an enable bit, so its value is returned as is.
        /// </summary>
        public static bool NomeVisibleConstraintReverseBurst(INode self)
        {
            IBoolField reverse_burst = self.GetField("/root/ErgoInfoBlock/enable_reverse_burst") as IBoolField;
            return reverse_burst.Value;
        }
        #endregion

        #region NomeValidNumFreq
        /// <summary>
        /// Runs when the count of programmed frequencies changes. While self-validating, it updates
        /// two ModelBlock flags that say whether a frequency may still be added or deleted. When
        /// only one frequency is left, it also turns off repeater mode on every channel. This
        /// matches NomeEditableConstraintRepeater, which locks the repeater box when fewer than two
        /// frequencies are valid.
        /// </summary>
        public static bool NomeValidNumFreq(INode self)
        {
            if (self.IsSelfValidating)
            {
                int ValueNum = System.Convert.ToInt32((self as IRangeField).Value);
                if (ValueNum == 1)
                {
                    IRecSet channelSet = self.GetSet("/root/DynamicBlock/ChannelBlock") as IRecSet;
                    // The loop bound is the Max of number_channels, not its current value. Channel
                    // records beyond the active count are therefore cleared as well.
                    int num_chan = System.Convert.ToInt32(((self.GetField("/root/DynamicBlock/number_channels") as IRangeField).Max));
                    for (int i = 0; i < num_chan; i++)
                    {
                        if ((channelSet[i, "repeater"] as IBoolField).Value == true)
                        {
                            (channelSet[i, "repeater"] as IBoolField).Value = false;
                        }
                    }
                }
                IBoolField addFrequencyEn = self.GetField("/root/ModelBlock/addFrequencyEn") as IBoolField;
                IBoolField deleteFrequencyEn = self.GetField("/root/ModelBlock/deleteFrequencyEn") as IBoolField;
                // Delete stays possible while the count is above the field's Min, and add stays
                // possible while it is below Max. With Min 1 and Max 16, a value of 1 gives delete
                // off and add on, while 16 gives add off and delete on.
                if (ValueNum > System.Convert.ToInt32((self as IRangeField).Min))
                {
                    deleteFrequencyEn.Value = true;
                }
                else
                {
                    deleteFrequencyEn.Value = false;
                }
                if (ValueNum < System.Convert.ToInt32((self as IRangeField).Max))
                {
                    addFrequencyEn.Value = true;
                }
                else
                {
                    addFrequencyEn.Value = false;
                }
            }
            return self.ValidateConsInternal(self);
        }
        #endregion

        #region NomeMinConstraintFreqValue
        /// <summary>
        /// The lower bound of a frequency value is the model's start_freq, read each time the rule
        /// is evaluated. Together with the next method, this limits an entry to the band between
        /// start_freq and stop_freq.
        /// </summary>
        public static double NomeMinConstraintFreqValue(INode self)
        {
            IRangeField start_freq = self.GetField("/root/ModelBlock/start_freq") as IRangeField;
            return start_freq.Value;
        }
        #endregion

        #region NomeMaxConstraintFreqValue
        public static double NomeMaxConstraintFreqValue(INode self)
        {
            IRangeField stop_freq = self.GetField("/root/ModelBlock/stop_freq") as IRangeField;
            return stop_freq.Value;
        }
        #endregion

        #region NomeEditableFreq
        /// <summary>
        /// Decides whether frequency values can be typed in. A model that the lookup cannot resolve
        /// from the radio's model and version is read-only, as are the two MUR series. Otherwise
        /// the region decides: IRPCR and IRLACR always allow editing, IRNA only when the IFRFPASSWD
        /// feature validates, and any other region never.
        /// </summary>
        public static bool NomeEditableFreq(INode self)
        {
            CpModel modelinfo = CPServiceFactory.CpModelInfor.GetCpModel(self.Document.RadioInfor.Model, self.Document.RadioInfor.Version);
            if (modelinfo == null)
                return false;

            if (modelinfo.Series == "ISNAMURNOME" || modelinfo.Series == "ISPCRMURNOME")
                return false;
            else
            {
                switch (modelinfo.Region)
                {                   
                    case "IRPCR":
                    case "IRLACR":
                        return true;
                    case "IRNA":
                        return FeatureConfig.GetFeatureValidate(FeatureConfig.IFRFPASSWD);
                    default:
                        return false ;
                }
            }
        }
        #endregion

        #region NomeValidConstraintFreq
        /// <summary>
        /// Validates a frequency value in the ISNANOME series in two stages. First, on models whose
        /// model string has the digit 4 at index 3, a value for which isFrequencyFor2w holds forces
        /// the record's power to index 0. Second, any value for which isMURFrequency holds is
        /// rejected.
        /// </summary>
        public static bool NomeValidConstraintFreq(INode self)
        {
            CpModel modelinfo = CPServiceFactory.CpModelInfor.GetCpModel(self.Document.RadioInfor.Model, self.Document.RadioInfor.Version);
            if (self.IsSelfValidating && (modelinfo.Series == "ISNANOME") )
            {
                int index = System.Convert.ToInt32(self.Document.RadioInfor.Model.Substring(3, 1));
                if (index == 4)
                {
                    IRecord FreqRecord = self.Parent as IRecord;
                    if (NomeCons.isFrequencyFor2w(System.Convert.ToUInt64(((self as IRangeField).Value))) == true)
                    {
                        IListField power_level = FreqRecord.GetChild("power_level") as IListField;
                        // Power is forced and the T2WFreqConfirm warning raised only when the
                        // power was not already index 0, so revalidating an unchanged value does
                        // not warn again. SetRelateChannelField is called with the
                        // talkaround_power and power names, the same pairing
                        // NomeValidConstraintFreqPower uses.
                        if (power_level.AbsIndex != 0)
                        {
                            power_level.AbsIndex = 0;//high
                            NomeCons.SetRelateChannelField(power_level, "talkaround_power", "power");
                            self.Document.Warning = "T2WFreqConfirm";
                        }
                    }
                }
             }
            // The MUR check runs whether or not the node is self-validating. During
            // self-validation, the entry is rolled back with RestoreLegacyValue and a TInvalidFreq
            // warning, and the standard check then runs on the restored value. In any other pass,
            // the value simply fails.
            if ((modelinfo.Series == "ISNANOME" ) &&  (NomeCons.isMURFrequency(System.Convert.ToUInt64(((self as IRangeField).Value)))))
            {
                if (self.IsSelfValidating)
                {
                    self.Document.Warning = "TInvalidFreq";
                    (self as IRangeField).RestoreLegacyValue();
                }
                else
                    return false;
            }
            return self.ValidateConsInternal(self);
        }
        #endregion

        #region NomeEditableBW
        /// <summary>
        /// Bandwidth editability for a frequency record. The IRLACR region is tested before the
        /// series check, so an IRLACR model of a MUR series is still editable. For other regions,
        /// the MUR series are fixed, IRPCR needs the IFRFPASSWD feature, and IRNA needs both that
        /// feature and regionCode "03".
        /// </summary>
        public static bool NomeEditableBW(INode self)
        {
            CpModel modelinfo = CPServiceFactory.CpModelInfor.GetCpModel(self.Document.RadioInfor.Model, self.Document.RadioInfor.Version);
            if (modelinfo == null)
            {
                return false;
            }

            if (modelinfo.Region == "IRLACR")
            {
                return true;
            }
            if (modelinfo.Series == "ISNAMURNOME" || modelinfo.Series == "ISPCRMURNOME")
            {
                return false;
            }
            else
            {
                switch (modelinfo.Region )
                {
                    case "IRPCR":
                        return FeatureConfig.GetFeatureValidate(FeatureConfig.IFRFPASSWD);
                    case "IRNA":
                        if (((self.GetField("/root/ModelBlock/regionCode") as IStrField).StrValue) == "03")
                            return FeatureConfig.GetFeatureValidate(FeatureConfig.IFRFPASSWD);
                        else
                            return false;
                    default:
                        return false;
                }
            }
        }
        #endregion

        #region NomeEditableConstraintCompander
        /// <summary>
        /// Compander mode in a frequency record is fixed while the record's bandwidth is at list
        /// index 1. Otherwise it is editable, except on IRNA models without the IFRFPASSWD feature.
        /// An unresolved model also makes it read-only, but that is checked only after the
        /// bandwidth test has passed.
        /// </summary>
        public static bool NomeEditableConstraintCompander(INode self)
        {
            IRecord Freq_Record = self.Parent as IRecord;
            IListField bandwidth = Freq_Record["bandwidth"] as IListField;
            if (bandwidth.AbsIndex == 1)    //25KHz
            {
                return false;
            }
            else
            {
                CpModel modelinfo = CPServiceFactory.CpModelInfor.GetCpModel(self.Document.RadioInfor.Model, self.Document.RadioInfor.Version);
                if (modelinfo == null)
                {
                    return false;
                }
                if ((modelinfo.Region == "IRNA") &&
                    (FeatureConfig.GetFeatureValidate(FeatureConfig.IFRFPASSWD) == false))
                {
                    return false;
                }
                else
                    return true;
            }
        }
        #endregion

        #region NomeValidConstraintFreqPower
        /// <summary>
        /// Validates a frequency record's power level. In the ISNANOME series, a frequency for
        /// which isFrequencyFor2w holds is forced back to index 0 with a T2WFreqConfirm warning,
        /// whatever the user picked. The related channel fields are refreshed on every
        /// self-validation, not only when the power was forced.
        /// </summary>
        public static bool NomeValidConstraintFreqPower(INode self)
        {
            if (self.IsSelfValidating)
            {
                CpModel modelinfo = CPServiceFactory.CpModelInfor.GetCpModel(self.Document.RadioInfor.Model, self.Document.RadioInfor.Version);
                if (modelinfo.Series == "ISNANOME")
                {
                    IRecord FreqRecord = self.Parent as IRecord;
                    IRangeField freq_value = FreqRecord.GetChild("freqValue") as IRangeField;
                    if (NomeCons.isFrequencyFor2w(Convert.ToUInt64(freq_value.Value)) == true)
                    {
                        (self as IListField).AbsIndex = 0;//high

                        self.Document.Warning = "T2WFreqConfirm";
                    }
                }
                NomeCons.SetRelateChannelField(self, "talkaround_power", "power");   

            }
            // Returns true without calling ValidateConsInternal, so only the side effects above
            // apply to this field. The bandwidth validator below behaves the same way.
            return true;
        }
        #endregion

        #region NomeValidConstraintFreqBand
        /// <summary>
        /// When a frequency record's bandwidth changes, channels are refreshed through
        /// SetRelateChannelField with the rx_bw and tx_bw names. The record's compander mode is
        /// then set to match the new bandwidth.
        /// </summary>
        public static bool NomeValidConstraintFreqBand(INode self)
        {

            if (self.IsSelfValidating)
            {            
                NomeCons.SetRelateChannelField(self, "rx_bw", "tx_bw");
                SetCompander(self);
            }
            return true;
        }
        #endregion

        #region SetCompander
        /// <summary>
        /// Maps the bandwidth list index onto compander_lle_mode in the same record. Indices 1 and
        /// 3 give compander index 1, indices 0 and 2 give index 0, and any other index leaves the
        /// compander untouched. For example, bandwidth 3 sets compander 1.
        /// </summary>
        private static void SetCompander(INode self)
        {
            int index = (self as IListField).AbsIndex;
            if (index == 1 || index == 3)
            {
                IListField compander = (self.Parent as IRecord)["compander_lle_mode"] as IListField;
                compander.AbsIndex = 1;

            }
            if (index == 0 || index == 2)
            {
                IListField compander = (self.Parent as IRecord)["compander_lle_mode"] as IListField;
                compander.AbsIndex = 0;

            }
        }
        #endregion

        #region NomeVisibleCustomizedPLCode
        /// <summary>
        /// Custom PL entries are shown only when the model's customPLVisible flag is set.
        /// </summary>
        public static bool NomeVisibleCustomizedPLCode(INode self)
        {
            IBoolField customPLVisible = self.GetField("/root/ErgoInfoBlock/customPLVisible") as IBoolField;
            return customPLVisible.Value;
        }
        #endregion

        #region NomeVisibleCustomizedDPLCode
        /// <summary>
        /// Custom DPL entries follow their own flag, separately from custom PL.
        /// </summary>
        public static bool NomeVisibleCustomizedDPLCode(INode self)
        {
            IBoolField customDPLVisible = self.GetField("/root/ErgoInfoBlock/customDPLVisible") as IBoolField;
            return customDPLVisible.Value;
        }
        #endregion

        #region NomeChoicesPresetCh
        /// <summary>
        /// Builds the choice list for the two preset channel lists from the names of the active
        /// channels, skipping disabled ones. Positions in this list count enabled channels only, so
        /// a preset's AbsIndex is not a channel record number. NomeValidConstraintChannelDisable
        /// relies on this when it shifts presets.
        /// </summary>
        public static string[] NomeChoicesPresetCh(INode self)
        {
            IRangeField num_chan = self.GetField("/root/DynamicBlock/number_channels") as IRangeField;
            int nOldActiveChannel = Convert.ToInt32(num_chan.Value);

            int num_channels = Convert.ToInt32(num_chan.Max);

            // The active count is clamped to number_channels.Max, so the loop stays inside the
            // channel record set. For example, a value of 20 with Max 16 lists records 0 to 15.
            if (nOldActiveChannel > num_channels)
            {
                nOldActiveChannel = num_channels;
            }


            IRecSet channelBlock = self.GetSet("/root/DynamicBlock/ChannelBlock") as IRecSet;

            List<string> strResult = new List<string>();
            for (int i = 0; i < nOldActiveChannel; i++)
            {
                                               
                // A record without a disable_channel child counts as enabled, and its name is
                // added directly. The cast and Value read below need the field to exist.
                if (channelBlock[i, "disable_channel"] == null)
                {
                    strResult.Add((channelBlock[i, "channelName"] as IStrField).Value);
                    continue;
                }
                if ((channelBlock[i, "disable_channel"] as IBoolField).Value == false)
                {
                    strResult.Add((channelBlock[i, "channelName"] as IStrField).Value);
                }
            }
            return strResult.ToArray();
        }
        #endregion

        #region NomeValidScrambleBtn
        /// <summary>
        /// A scramble button list at index 0 clears DynamicBlock/scramble_dis, and any other index
        /// sets it.
        /// </summary>
        public static bool NomeValidScrambleBtn(INode self)
        {
            if (self.IsSelfValidating)
            {
                int index = (self as IListField).AbsIndex;
                if (index == 0)
                {
                    (self.GetField("/root/DynamicBlock/scramble_dis") as IBoolField).Value = false;
                }
                else
                {
                    (self.GetField("/root/DynamicBlock/scramble_dis") as IBoolField).Value = true;
                }

            }
            return self.ValidateConsInternal(self);
        }
        #endregion

        #region NomeChoicesConstraintBtn
        /// <summary>
        /// Starts from every choice of the button list and removes those the model or this button
        /// position cannot use. List.Remove ignores strings that are not present, so a choice
        /// missing from AllChoices causes no error.
        /// </summary>
        public static string[] NomeChoicesConstraintBtn(INode self)
        {
            List<string> choiceList = new List<string>((self as IListField).AllChoices);
            // Buttons at positions 6 and B cannot carry the preset channel functions, so
            // TPreset1Btn and TPreset2Btn are taken out of those two lists only.
            if ((self.FullName == "/root/DynamicBlock/ergoBtn6") || (self.FullName == "/root/DynamicBlock/ergoBtnB"))
            {
                choiceList.Remove("TPreset1Btn");
                choiceList.Remove("TPreset2Btn");
            }
            IBoolField isDisplay = self.GetField("/root/ErgoInfoBlock/isDisplay") as IBoolField;
            IBoolField BacklightBtn = self.GetField("/root/ErgoInfoBlock/backlight_button_enabled") as IBoolField;


            // The backlight function needs both a display and backlight_button_enabled. Either
            // flag being false removes it.
            if ((isDisplay.Value == false) || (BacklightBtn.Value == false))
            {
                choiceList.Remove("TBacklightBtn");
            }


            IBoolField disable_repeater_feature = self.GetField("/root/ErgoInfoBlock/disable_repeater_feature") as IBoolField;
            IBoolField disable_scramble_feature = self.GetField("/root/ErgoInfoBlock/disable_scramble_feature") as IBoolField;
            IBoolField power_control_enabled = self.GetField("/root/ErgoInfoBlock/power_cntrl_enabled") as IBoolField;
            IBoolField disable_call_feature = self.GetField("/root/ErgoInfoBlock/call_feature_disable") as IBoolField;
            IBoolField disable_scan_mode = self.GetField("/root/ErgoInfoBlock/disable_scan_mode") as IBoolField;            
            IBoolField disable_monitor_feature = self.GetField("/root/ErgoInfoBlock/monitor_feature_disable") as IBoolField;


            if (disable_repeater_feature.Value == true)
            {
                choiceList.Remove("TRepeaterBtn");
            }

            if (disable_scramble_feature.Value == true)
            {
                choiceList.Remove("TScrambleBtn");
            }

            // Power select is the one function here tied to an enable flag rather than a disable
            // flag. It is removed whenever power_cntrl_enabled is anything but true.
            if (power_control_enabled.Value != true)
            {
                choiceList.Remove("TTxPwrSelectBtn");
            }

            if (disable_call_feature.Value == true)
            {
                choiceList.Remove("TCallBtn");
            }

            if (disable_scan_mode.Value == true)
            {
                choiceList.Remove("TScanBtn");
            }

            if (disable_monitor_feature.Value == true)
            {
                choiceList.Remove("TMonitorBtn");
            }

            return choiceList.ToArray();
        }
        #endregion

        #region NomeVisibleConstraintKeypadLock
        /// <summary>
        /// Keypad lock is shown only on display models whose disable_keypad_lock_feature flag is
        /// clear. A model without a display hides it regardless of that flag.
        /// </summary>
        public static bool NomeVisibleConstraintKeypadLock(INode self)
        {
            IBoolField isDisplay = self.GetField("/root/ErgoInfoBlock/isDisplay") as IBoolField;
            if (isDisplay.Value == false)
            {
                return false;
            }
            IBoolField disable_keypad_lock_feature = self.GetField("/root/ErgoInfoBlock/disable_keypad_lock_feature") as IBoolField;
            if (disable_keypad_lock_feature.Value == true)
            {
                return false;
            }
            return true;  

        }
        #endregion

        #region NomeVisibleConstraintErgoBtnSub
        /// <summary>
        /// A sub-button field is paired with a main button by the last character of its own name;
        /// for example, ergoBtnSub6 reads /root/DynamicBlock/ergoBtn6. It is shown only when that
        /// main button is visible and its selected function has an entry in BTNNAMETABLE.
        /// </summary>
        public static bool NomeVisibleConstraintErgoBtnSub(INode self)
        {
            string str = self.Name.Substring(self.Name.Length - 1, 1);
            string strErgoBtn = @"/root/DynamicBlock/ergoBtn" + str;
            IListField ergoBtn = self.GetField(strErgoBtn) as IListField;
            if (ergoBtn.Visible == false)
                return false;
            string strErgoBtnValue = ergoBtn.StrValue;

            if (NomeCons.BtnItem.BTNNAMETABLE.ContainsKey(strErgoBtnValue))
            {
                return true;
            }
            
            return false;
        }
        #endregion


        #region NomeChoicesConstraintErgoBtnSub
        /// <summary>
        /// Offers the choices of the field that the main button's function maps to through
        /// BTNNAMETABLE, where entry index 1 holds that field's path. When the function has no
        /// entry, the list holds a single empty string.
        /// </summary>
        public static string[] NomeChoicesConstraintErgoBtnSub(INode self)
        {
            string[] ret = new string[] { "" };
            string str = self.Name.Substring(self.Name.Length - 1, 1);
            string strErgoBtn = @"/root/DynamicBlock/ergoBtn" + str;
            string strErgoBtnValue = (self.GetField(strErgoBtn) as IListField).StrValue;

            if (NomeCons.BtnItem.BTNNAMETABLE.ContainsKey(strErgoBtnValue))
            {
                string[] ValueMapTable = NomeCons.BtnItem.BTNNAMETABLE[strErgoBtnValue];


                IListField field = self.GetField(ValueMapTable[1]) as IListField;

                ret = field.Choices;

                string[] range;
                ((field.Transform as AbsCPT).cpField as ICpField).RangeTable.GetListRange(out range, ((field.Transform as AbsCPT).cpField as ICpField).OwnerCodeplug.ModelId, field.Cursor);
                // When the range table returns a list range for this model and cursor, each choice
                // is replaced by its translation in the document's language. Without a range, the
                // mapped field's raw choice strings are returned. The translated array keeps the
                // same length and order, so AbsIndex values still line up.
                if (range != null)
                {
                    IResourceService resource = ResourceServiceSingleton.LanguageResource();
                    string[] ret1 = new string[ret.Length];
                    for (int iVal = 0; iVal < ret1.Length; iVal++)
                    {
                        ret1[iVal] = resource.GetString(ret[iVal], field.Document.Language);
                    }

                    ret = ret1;
                }
            }       

            return ret;
        }
        #endregion


        #region NomeValidConstraintErgoBtnSub
        /// <summary>
        /// Writes the selected sub-button index back to the mapped field, so picking a value on the
        /// button page changes the underlying setting. It returns true without the standard check.
        /// The reverse copy, from mapped field to sub-button, happens in NomeValidConstraintBtn.
        /// </summary>
        public static bool NomeValidConstraintErgoBtnSub(INode self)
        {
            if (self.IsSelfValidating)
            {
                string str = self.Name.Substring(self.Name.Length - 1, 1);
                string strErgoBtn = @"/root/DynamicBlock/ergoBtn" + str;
                string strErgoBtnValue = (self.GetField(strErgoBtn) as IListField).StrValue;
                if (NomeCons.BtnItem.BTNNAMETABLE.ContainsKey(strErgoBtnValue))
                {
                    string[] ValueMapTable = NomeCons.BtnItem.BTNNAMETABLE[strErgoBtnValue];
                    IListField field = self.GetField(ValueMapTable[1]) as IListField;
                    field.AbsIndex = (self as IListField).AbsIndex;
                }

            }
            return true;
        }
        #endregion

        #region NomeValidConstraintBtn
        /// <summary>
        /// Validates a programmable button. Outside copy mode, a function may be assigned to only
        /// one visible button; in copy mode, the incoming value wins. Afterwards, the paired
        /// sub-title and sub-button fields are refreshed from the value, which may have been
        /// restored.
        /// </summary>
        public static bool NomeValidConstraintBtn(INode self)
        {
            if (self.IsSelfValidating)
            {
                string ResultStr = (self as IListField).StrValue;

                //Check whether it has been configured to two the same field
                if (ResultStr != "TNoBtn"
                    && !self.Document.IsInCopyMode)       //not copy mode
                {
                    // Every other button path in BTNLIST is compared with the current value. This
                    // button itself is skipped by comparing full names.
                    foreach(string strItem in NomeCons.BtnItem.BTNLIST)
                    {
                        if (strItem != self.FullName)
                        {
                            IListField itemField = self.GetField(strItem) as IListField;
                            if (itemField.StrValue == ResultStr)
                            {
                                // A clash with a visible button is resolved against this button:
                                // it goes back to its previous value with a TDuplicatedBtn
                                // warning. ResultStr is re-read so the remaining comparisons and
                                // the sub-button refresh use the restored value. A clash with a
                                // hidden button is resolved by clearing that button to TNoBtn
                                // instead.
                                if (itemField.Visible == true)
                                {
                                    (self as IListField).RestoreLegacyValue();
                                    self.Document.Warning = "TDuplicatedBtn";
                                    //re-write resultstr and then can check subbtn by resultstr
                                    ResultStr = (self as IListField).StrValue;
                                }
                                else
                                {
                                    itemField.SelChoice = "TNoBtn";
                                }
                            }
                        }
                    }
                }
                // In copy mode there is no warning or rollback. Any other button already holding
                // the copied function is cleared to TNoBtn, so the copied assignment is kept.
                // TNoBtn is never deduplicated in either mode, so several buttons may stay
                // unassigned.
                if (ResultStr != "TNoBtn"
                    && self.Document.IsInCopyMode)    //copy mode
                {
                    foreach(string strItem in NomeCons.BtnItem.BTNLIST)
                    {
                        if (strItem != self.FullName)
                        {
                            IListField itemField = self.GetField(strItem) as IListField;
                            if (itemField.StrValue == ResultStr)
                            {
                                itemField.SelChoice = "TNoBtn";
                            }
                        }
                    }
                }

                #region Check whether have sub btn.
                // The suffix is the last character of this button's name; for example, ergoBtn3
                // pairs with ergoBtnSubTitle3 and ergoBtnSub3.
                string ergoBtnStr = self.Name.Substring(self.Name.Length - 1, 1);  
                IStrField ergoBtnSubTitle = self.GetField("/root/DynamicBlock/ergoBtnSubTitle" + ergoBtnStr) as IStrField;
                IListField ergoBtnSub = self.GetField("/root/DynamicBlock/ergoBtnSub" + ergoBtnStr) as IListField;

                // For a function with a BTNNAMETABLE entry, index 0 gives the sub-title text, and
                // index 1 gives the path of the field whose current index the sub-button copies.
                if (NomeCons.BtnItem.BTNNAMETABLE.ContainsKey(ResultStr))
                {
                    string[] ValueMapTable = NomeCons.BtnItem.BTNNAMETABLE[ResultStr];
                    ergoBtnSubTitle.Value = ValueMapTable[0];
                    IListField field = self.GetField(ValueMapTable[1]) as IListField;
                    ergoBtnSub.AbsIndex = field.AbsIndex;
                }
                else
                {
                    ergoBtnSubTitle.Value = String.Empty;
                    ergoBtnSub.AbsIndex = 0;    //(N/A)
                }
                #endregion
            }
            return self.ValidateConsInternal(self);
        }
        #endregion

        #region NomeVisibleConstraintBtn
        /// <summary>
        /// All programmable buttons are shown only on display models.
        /// </summary>
        public static bool NomeVisibleConstraintBtn(INode self)
        {
            IBoolField isDisplay = self.GetField("/root/ErgoInfoBlock/isDisplay") as IBoolField;
            return (isDisplay.Value );
        }
        #endregion
       
        #region NomeChoicesCalltone
        /// <summary>
        /// Produces the Off entry followed by one formatted entry per call tone, numbered from 1 to
        /// max_call_tones. With max_call_tones 3, the list has 4 entries, with the TCalltoneChoice
        /// format filled with 1, 2 and 3. A value of 0 leaves only the Off entry.
        /// </summary>
        public static string[] NomeChoicesCalltone(INode self)
        {
            IResourceService res = ResourceServiceSingleton.LanguageResource();
            int num = Convert.ToInt32((self.GetField("/root/ErgoInfoBlock/max_call_tones") as IRangeField).Value);
            List<string> strList = new List<string>();
            strList.Add(res.GetString("TOff", self.Document.Language));
            for (int i = 1; i <= num; i++)
            {
                strList.Add(string.Format(res.GetString("TCalltoneChoice", self.Document.Language), i));
            }
            return strList.ToArray();
        }
        #endregion

        #region NomeVisibleConstraintVoxLevel
        /// <summary>
        /// VOX and iVOX levels are each hidden by their own disable flag.
        /// </summary>
        public static bool NomeVisibleConstraintVoxLevel( INode self)
        {
            IBoolField featureBit = self.GetField("/root/ErgoInfoBlock/disable_vox_feature") as IBoolField;
            return ! featureBit.Value;
        }
        #endregion

        #region NomeVisibleConstraintIVoxLevel
        public static bool NomeVisibleConstraintIVoxLevel(INode self)
        {
            IBoolField featureBit = self.GetField("/root/ErgoInfoBlock/disable_ivox_feature") as IBoolField;
            return !featureBit.Value;
        }
        #endregion


        #region NomeVisibleConstraintLan
        /// <summary>
        /// The null check treats a missing voice_chip_enable field as hidden rather than reading it
        /// through a failed cast.
        /// </summary>
        public static bool NomeVisibleConstraintLan(INode self)
        {
            if (self.GetField("/root/ErgoInfoBlock/ErgoWritableBlock/voice_chip_enable") == null)
            {
                return false;
            }
            return (self.GetField("/root/ErgoInfoBlock/ErgoWritableBlock/voice_chip_enable") as IBoolField).Value;
        }
        #endregion
     
        #region NomeVisibleConstraintRogerBeep
        public static bool NomeVisibleConstraintRogerBeep(INode self)
        {
            IBoolField featureBit = self.GetField("/root/ErgoInfoBlock/disable_roger_beep_feature") as IBoolField;
            return !featureBit.Value;
        }
        #endregion

        #region NomeVisibleConstraintkeypadBeep
        public static bool NomeVisibleConstraintkeypadBeep(INode self)
        {
            IBoolField featureBit = self.GetField("/root/ErgoInfoBlock/disable_keypad_beep_feature") as IBoolField;
            return !featureBit.Value;
        }
        #endregion

        #region NomeChoicesConstraintScanList
        /// <summary>
        /// Uses the same active-channel clamping as NomeChoicesPresetCh, but disabled channels are
        /// kept, so a list index here equals the channel record number.
        /// </summary>
        public static string[] NomeChoicesConstraintScanList(INode self)
        {

            IRangeField num_chan = self.GetField("/root/DynamicBlock/number_channels") as IRangeField;
            int nOldActiveChannel = Convert.ToInt32(num_chan.Value);

            int num_channels = Convert.ToInt32(num_chan.Max);

            if (nOldActiveChannel > num_channels)
            {
                nOldActiveChannel = num_channels;
            }


            IRecSet channelBlock = self.GetSet("/root/DynamicBlock/ChannelBlock") as IRecSet;

            List<string> strResult = new List<string>();
            for (int i = 0; i < nOldActiveChannel; i++)
            {
                strResult.Add((channelBlock[i, "channelName"] as IStrField).Value);
            }
            return strResult.ToArray();
        }
        #endregion

        #region NomeChoicesScrambleCode
        /// <summary>
        /// Offers Off plus three numbered scramble codes, four entries in all. The count is fixed
        /// rather than read from the model.
        /// </summary>
        public static string[] NomeChoicesScrambleCode(INode self)
        {
            IResourceService res = ResourceServiceSingleton.LanguageResource();

            
            int num = 3;
            List<string> strList = new List<string>();
            strList.Add(res.GetString("TOff", self.Document.Language));
            for (int i = 1; i <= num; i++)
            {
                strList.Add(string.Format(res.GetString("TScCode", self.Document.Language), i));
            }

            return strList.ToArray();
        }
        #endregion

        #region NomeCopyRepeater
        /// <summary>
        /// Copy handler for the repeater flag. When the source field is a list, the flag becomes
        /// true only if the source shows "TRepeater". For any other source type, the target is left
        /// unchanged and false is returned.
        /// </summary>
        public static bool NomeCopyRepeater(INode self)
        {
            IField myField = self as IField;
            IField srcField = myField.CopyField;

            if (srcField is IListField)
            {
                if ((srcField as IListField).StrValue == "TRepeater")
                {
                    (myField as IBoolField).Value = true;
                }
                else
                {
                    (myField as IBoolField).Value = false;
                }
                return true;
            }
            return false;
        }
        #endregion

        #region NomeValidNumCh
        /// <summary>
        /// Applies the same add/delete enablement as NomeValidNumFreq to the DynamicBlock flags
        /// addChannelEn and deleteChannelEn. With Min 1 and Max 16, a count of 16 disables adding.
        /// </summary>
        public static bool NomeValidNumCh(INode self)
        {
            if (self.IsSelfValidating)
            {
                int ValueNum = System.Convert.ToInt32((self as IRangeField).Value);
                IBoolField addChannelEn = self.GetField("/root/DynamicBlock/addChannelEn") as IBoolField;
                IBoolField deleteChannelEn = self.GetField("/root/DynamicBlock/deleteChannelEn") as IBoolField;

                if (ValueNum > System.Convert.ToInt32((self as IRangeField).Min))
                {
                    deleteChannelEn.Value = true;
                }
                else
                {
                    deleteChannelEn.Value = false;
                }

                if (ValueNum < System.Convert.ToInt32((self as IRangeField).Max))
                {
                    addChannelEn.Value = true;
                }
                else
                {
                    addChannelEn.Value = false;
                }
            }
            return self.ValidateConsInternal(self);
        }
        #endregion

        #region Internal functions
        /// <summary>
        /// A channel record whose record number is at or beyond the active number_channels value
        /// counts as unused. For example, with 8 active channels, record numbers 8 and above
        /// qualify. The Code0 and Code1 validators pass such records without the standard check.
        /// </summary>
        private static bool Internal_Is_Unused_Channel(INode self)
        {
            IRangeField num_chan = self.GetField("/root/DynamicBlock/number_channels") as IRangeField;
            if ((self.Parent as IRecord).RecNum >= Convert.ToInt32(num_chan.Value))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region NomeApplicableConstraintTalkaroundScan
        /// <summary>
        /// Talkaround scan applies only to a repeater channel that is not disabled.
        /// </summary>
        public static bool NomeApplicableConstraintTalkaroundScan(INode self)
        {
            IBoolField repeater = self.Parent.GetChild("repeater") as IBoolField;
            if (repeater.Value && !Internal_Disable_Chan(self))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region NomeVisibleConstraintTalkaroundScan
        /// <summary>
        /// Shown only when the writable block has talkaround_scan_enable, the repeater feature is
        /// not disabled, and that flag is set. The null test comes first so the later cast reads an
        /// existing field.
        /// </summary>
        public static bool NomeVisibleConstraintTalkaroundScan(INode self)
        {
            if (self.GetField("/root/ErgoInfoBlock/ErgoWritableBlock/talkaround_scan_enable") == null)   
            {
                return false;
            }

            if (Internal_Disable_Repeater_Feature(self))
            {
                return false;
            }
            IBoolField talkaroundScan = self.GetField("/root/ErgoInfoBlock/ErgoWritableBlock/talkaround_scan_enable") as IBoolField;
            if (!talkaroundScan.Value)
            {
                return false;
            }
            
            

            return true;
        }
        #endregion

        #region NomeApplicableConstraintChannelName
        public static bool NomeApplicableConstraintChannelName(INode self)
        {

            if (Internal_Disable_Chan(self))
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Internal_Disable_Chan
        /// <summary>
        /// Tells whether the owning channel is disabled. Only the presence of
        /// disable_channel_enable is tested, not its value; when it is absent, channels count as
        /// never disabled. Each Applicable rule in this class returns false for a disabled channel
        /// through this check.
        /// </summary>
        private static bool Internal_Disable_Chan(INode self)
        {
            #region feature check
            if (self.GetField("/root/ErgoInfoBlock/ErgoWritableBlock/disable_channel_enable") == null)
            {
                return false;
            }
            #endregion

            IBoolField disable_channel = self.Parent.GetChild("disable_channel") as IBoolField;
             

            return disable_channel.Value;
        }
        #endregion

        #region NomeVisibleConstraintChannelDisable
        /// <summary>
        /// The channel disable box is shown only when the feature flag exists and is set and the
        /// model supports at least two channels. The editable rule below never lets the last
        /// enabled channel be disabled.
        /// </summary>
        public static bool NomeVisibleConstraintChannelDisable(INode self)
        {
            #region feature check

            if (self.GetField("/root/ErgoInfoBlock/ErgoWritableBlock/disable_channel_enable") == null)
            {
                return false;
            }
            IBoolField disable_channel_feature = self.GetField("/root/ErgoInfoBlock/ErgoWritableBlock/disable_channel_enable") as IBoolField;
            if (!disable_channel_feature.Value)
            {
                return false;
            }
            #endregion
            IRangeField maxChannels = self.GetField("/root/ErgoInfoBlock/maxChannels") as IRangeField;
            if (maxChannels.Value < 2)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region NomeEditableConstraintChannelDisable
        public static bool NomeEditableConstraintChannelDisable(INode self)
        {

            IRangeField num_chan = self.GetField("/root/DynamicBlock/number_channels") as IRangeField;
            int num_channels = Convert.ToInt32(num_chan.Value);

            int iCnt = 0;
            IRecSet channelSet = self.GetSet("/root/DynamicBlock/ChannelBlock") as IRecSet;
            for (int iChannel = 0; iChannel < num_channels; iChannel++)
            {
                if (((channelSet[iChannel, "disable_channel"] as IBoolField).Value) == false)
                {
                    iCnt++;
                }
            }

            // Keeps at least one active channel enabled. When one or none of the active channels
            // is enabled, an unchecked box (an enabled channel) is locked, while checked boxes
            // stay editable so channels can be re-enabled. For example, 3 active channels with 2
            // disabled lock the third channel's box.
            if ((iCnt <= 1) && ((self as IBoolField).Value == false))
            {
                return false;
            }

            return true;
        }
        #endregion

        #region UpdateSubBtn
        /// <summary>
        /// Finds the first button in BTNLIST set to btnStr, such as TPreset1Btn, and sets its
        /// sub-button to index. The result is true only when that button is visible. A hidden match
        /// stops the search and returns false, as does no match at all.
        /// </summary>
        private static bool UpdateSubBtn(INode self, string btnStr, int index)
        {
            foreach (string btn in NomeCons.BtnItem.BTNLIST)
            {
                IListField btnItem = self.GetField(btn) as IListField;
                if (btnItem.StrValue == btnStr)
                {
                    string tempStr = btn.Substring(btn.Length - 1);
                    IListField ergoBtnSub = self.GetField(@"/root/DynamicBlock/ergoBtnSub" + tempStr) as IListField;
                    ergoBtnSub.AbsIndex = index;
                    if (btnItem.Visible == true)
                        return true;
                    else
                        break;
                }
            }
            return false;
        }
        #endregion

        #region NomeValidConstraintChannelDisable
        /// <summary>
        /// Runs when a channel's disable box changes. It writes the channel's state into the scan
        /// list string and moves the two preset channel indices so they keep pointing at the same
        /// channels in the enabled-only list from NomeChoicesPresetCh.
        /// </summary>
        public static bool NomeValidConstraintChannelDisable(INode self)
        {

            if (self.IsSelfValidating)
            {
                IRangeField num_chan = self.GetField("/root/DynamicBlock/number_channels") as IRangeField;
                int num_channels = Convert.ToInt32(num_chan.Value);
                IRecSet channelSet = self.GetSet("/root/DynamicBlock/ChannelBlock") as IRecSet;


                int nIndex = (self as IField).Cursor[0];

                #region Update Scanlist
                IScanListField scanListField = self.GetField("/root/DynamicBlock/scanList") as IScanListField;
                string strScanList = scanListField.Value;
                char[] charScanList = strScanList.ToCharArray();
                // Channels without a position in the scan list string are not processed further;
                // only the standard check runs.
                if (nIndex >= charScanList.Length)
                    return self.ValidateConsInternal(self);
                // The string is reversed so the channel record number can be used directly as the
                // array index, with channel 0 being the last character of the stored string. It is
                // reversed back before being written.
                Array.Reverse(charScanList);
                int nDisableCount = 0;
                for (int iIndex = 0; iIndex < nIndex; iIndex++)
                {
                    if ((channelSet[iIndex, "disable_channel"] as IBoolField).Value == true)
                    {
                        nDisableCount += 1;
                    }
                }
                // nEnableCount is the number of enabled channels before this one, which is this
                // channel's position in the enabled-only preset list. For example, records 0 to 4
                // with record 1 disabled and cursor 3 give nEnableCount 2.
                int nEnableCount = nIndex - nDisableCount;

                IListField presetChan0 = self.GetField("/root/DynamicBlock/preset_channels0") as IListField;
                IListField presetChan1 = self.GetField("/root/DynamicBlock/preset_channels1") as IListField;

                int nPresetChan0 = presetChan0.AbsIndex;
                int nPresetChan1 = presetChan1.AbsIndex;
                
                int nNewPresetChan0 = nPresetChan0;
                int nNewPresetChan1 = nPresetChan1;

                bool btn0sub_tips = false;
                bool btn1sub_tips = false;
                bool btn0sub_trigger = false;
                bool btn1sub_trigger = false;
                
                // Disabling: the channel is marked '2' in the scan list. Presets pointing beyond
                // its position move down by one, because the entry at that position disappears
                // from the list.
                if ((self as IBoolField).Value == true)
                {
                    charScanList[nIndex] = '2';
                    if (nEnableCount < nPresetChan0)
                    {
                        nNewPresetChan0--;
                        btn0sub_trigger = true;
                    }
                    if (nEnableCount < nPresetChan1)
                    {
                        nNewPresetChan1--;
                        btn1sub_trigger = true;
                    }

                    // When both presets point at this very channel, both fall back to index 0 and
                    // both are flagged for the warning.
                    if (nPresetChan0 == nPresetChan1
                        && nPresetChan1 == nEnableCount)
                    {
                        nNewPresetChan0 = nNewPresetChan1 = 0;
                        btn0sub_tips = btn1sub_tips = true;
                        btn0sub_trigger = btn1sub_trigger = true;
                    }
                    else
                    {


                        // When only one preset points at this channel, it falls back to index 0.
                        // It goes to 1 instead when the other preset's new index is already 0 and
                        // there is more than one choice, so the two presets do not end up equal.
                        // For example, presets 3 and 5 with nEnableCount 3 become 0 and 4.
                        if (nEnableCount == nPresetChan0)
                        {
                            nNewPresetChan0 = 0;
                            if (presetChan0.Choices.Length > 1 && nNewPresetChan0 == nNewPresetChan1)
                            {
                                nNewPresetChan0 = 1;
                            }
                            btn0sub_tips = true;
                            btn0sub_trigger = true;

                        }
                        if (nEnableCount == nPresetChan1)
                        {
                            nNewPresetChan1 = 0;
                            if (presetChan1.Choices.Length > 1 && nNewPresetChan1 == nNewPresetChan0)
                            {
                                nNewPresetChan1 = 1;
                            }
                            btn1sub_tips = true;
                            btn1sub_trigger = true;
                        }
                    }
                }
                else
                {
                    // Enabling: the channel is marked '1', and each preset at or beyond its
                    // position moves up by one because the channel reappears there. For example,
                    // presets 2 and 4 with nEnableCount 3 become 2 and 5.
                    charScanList[nIndex] = '1';
                    if (nEnableCount <= nPresetChan0)
                    {
                        nNewPresetChan0++;
                        btn0sub_trigger = true;
                    }
                    if (nEnableCount <= nPresetChan1)
                    {
                        nNewPresetChan1++;
                        btn1sub_trigger = true;
                    }
                }

                Array.Reverse(charScanList);
                scanListField.Value = new string(charScanList);
                
                // Only presets that moved are written, and the button showing each one is updated
                // through UpdateSubBtn. TDisablePresetCh appears only when the preset was reset
                // because its channel was disabled and the button carrying it is visible.
                if (btn0sub_trigger)
                {
                    presetChan0.AbsIndex = nNewPresetChan0;

                    if (UpdateSubBtn(self, "TPreset1Btn", nNewPresetChan0))
                    {
                        if (btn0sub_tips)
                            self.Document.Warning = "TDisablePresetCh";
                    }
                   
                }
               
                if (btn1sub_trigger)
                {
                    presetChan1.AbsIndex = nNewPresetChan1;
                    if (UpdateSubBtn(self, "TPreset2Btn", nNewPresetChan1))
                    {
                        if (btn1sub_tips)
                            self.Document.Warning = "TDisablePresetCh";
                    }
                }
                #endregion
            }
            return self.ValidateConsInternal(self);
        }
        #endregion

        #region NomeApplicableConstraintScrambleCode
        public static bool NomeApplicableConstraintScrambleCode(INode self)
        {
            return !Internal_Disable_Chan(self);
        }
        #endregion

        #region NomeVisibleConstraintScrambleCode
        public static bool NomeVisibleConstraintScrambleCode(INode self)
        {
            IBoolField disable_scramble_feature = self.GetField("/root/ErgoInfoBlock/disable_scramble_feature") as IBoolField;
            return !disable_scramble_feature.Value;
        }
        #endregion

        #region NomeChoicesConstraintChannelRxFreq
        public static string[] NomeChoicesConstraintChannelRxFreq(INode self)
        {
            return Internal_Choices_Channel_Freq(self);
        }
        #endregion

        #region NomeChoicesConstraintChannelTxFreq
        public static string[] NomeChoicesConstraintChannelTxFreq(INode self)
        {
            return Internal_Choices_Channel_Freq(self);
        }
        #endregion

        #region Internal_Choices_Channel_Freq
        /// <summary>
        /// Builds labels for the channel receive and transmit frequency lists from the first
        /// max_valid_freqs frequency records, clamped to that field's Max. List indices therefore
        /// match frequency record numbers, which the channel validators depend on when they read
        /// power_level and bandwidth.
        /// </summary>
        private static string[] Internal_Choices_Channel_Freq(INode self)
        {
            IResourceService res = ResourceServiceSingleton.LanguageResource();
            string decimal_sep = res.GetString("TDot", self.Document.Language);
            List<string> strResult = new List<string>();
           
            
            IRecSet FreqBlock = self.GetSet("/root/ModelBlock/FrequencyBlock") as IRecSet;

            IRangeField max_valid_freq = self.GetField("/root/ErgoInfoBlock/ErgoWritableBlock/max_valid_freqs") as IRangeField;
            int num_Freqs = Convert.ToInt32(max_valid_freq.Value);
            int maxFreqs = Convert.ToInt32(max_valid_freq.Max);
            if (num_Freqs > maxFreqs)
            {
                num_Freqs = maxFreqs;
            }

            string region_code = (self.GetField("/root/ModelBlock/regionCode") as IStrField).Value;
            int model_anal = Convert.ToInt32(self.Document.RadioInfor.Model.Substring(3, 1));
            for (int i = 0; i < num_Freqs; i++)
            {
                IRangeField freq = FreqBlock[i, "freqValue"] as IRangeField;
                
                // The stored value is shown with the language's decimal separator placed before
                // its last six digits. For example, record 0 holding 462562500 with "." becomes "1
                // - 462.562500".
                string strFreq = String.Format("{0} - {1}", i + 1, freq.Value.ToString().Insert(freq.Value.ToString().Length - 6, decimal_sep));
                string str;

                // The T2WLimit suffix is added only for regionCode "00" or "03", on models with
                // the digit 4 at index 3 of the model string, and for frequencies for which
                // isFrequencyFor2w holds.
                if ((region_code == "00") || (region_code == "03"))
                {
                    if (model_anal == 4)    //for nano U1P use

                    {
                        if (NomeCons.isFrequencyFor2w(Convert.ToUInt64(freq.Value)) == true)
                        {
                            str = res.GetString("T2WLimit", self.Document.Language);
                            strFreq = strFreq + "(" + str + ")";

                        }
                    }
                }


                    strResult.Add(strFreq);

                   
                
            }
            return strResult.ToArray();

        }
        #endregion

        #region NomeApplicableConstraintRxFreq
        public static bool NomeApplicableConstraintRxFreq(INode self)
        {
            return !Internal_Disable_Chan(self);
        }
        #endregion

        #region NomeVisibleConstraintTxFreq
        public static bool NomeVisibleConstraintTxFreq(INode self)
        {
            return !Internal_Disable_Repeater_Feature(self);
        }
        #endregion

        #region NomeApplicableConstraintTxFreq
        public static bool NomeApplicableConstraintTxFreq(INode self)
        {

            if (!Internal_Enable_Repeater_Bit(self))
            {
                return false;
            }
            return !Internal_Disable_Chan(self);            

        }
        #endregion

        #region NomeValidConstraintChannelRxFreq
        /// <summary>
        /// Runs when a channel's receive frequency index changes, except in copy mode. It copies
        /// the talkaround power and receive bandwidth from the chosen frequency record. On a
        /// repeater channel, it also moves the transmit frequency if that now equals the receive
        /// one.
        /// </summary>
        public static bool NomeValidConstraintChannelRxFreq(INode self)
        {
            if (self.IsSelfValidating && self.Document.IsInCopyMode == false)
            {
                int ndx = (self as IListField).AbsIndex;
                IRecSet FreqRecs = self.GetSet("/root/ModelBlock/FrequencyBlock") as IRecSet;

                int tempindex = (FreqRecs[ndx, "power_level"] as IListField).AbsIndex;
                int temp_bw = (FreqRecs[ndx, "bandwidth"] as IListField).AbsIndex;
                // Frequency power indices 0 and 2 map to talkaround_power 0, and any other index
                // maps to 1. Bandwidth indices 0 and 2 map to rx_bw 0, and any other index maps to
                // 1.
                if (tempindex == 0 || tempindex == 2 )
                {
                    (self.Parent.GetChild("talkaround_power") as IListField).AbsIndex = 0;//high power
                }
                else 
                {
                    (self.Parent.GetChild("talkaround_power") as IListField).AbsIndex = 1;//low power
                }
                if (temp_bw == 0 || temp_bw == 2 )
                {
                    (self.Parent.GetChild("rx_bw") as IListField).AbsIndex = 0;
                }
                else 
                {
                    (self.Parent.GetChild("rx_bw") as IListField).AbsIndex = 1;
                }
                //if Rx freq change, the corresponding Tx freq should change 
                if ((self.Parent.GetChild("repeater") as IBoolField).Value == true)
                {
                    IListField tx_freq_item = self.Parent.GetChild("freq_ndx1") as IListField;
                    int tx_index = tx_freq_item.AbsIndex;
                    if (ndx == tx_index)
                    {
                        //change tx freq index.
                        int max_freqs = Convert.ToInt32((self.GetField("/root/ErgoInfoBlock/ErgoWritableBlock/max_valid_freqs") as IRangeField).Value);
                        // The transmit index steps to the next frequency and wraps to 0 at the
                        // last valid one. With 4 valid frequencies, index 1 becomes 2 and index 3
                        // becomes 0. A TTxFreqChangedWarning tells the user.
                        if (tx_index >= max_freqs - 1)
                        {
                            tx_index = 0;
                        }
                        else
                        {
                            tx_index += 1;
                        }
                        tx_freq_item.AbsIndex = tx_index;

                        self.Document.Warning = "TTxFreqChangedWarning";
                    }
                }

            }
            return self.ValidateConsInternal(self);
        }
        #endregion

        #region NomeValidConstraintChannelTxFreq
        /// <summary>
        /// Counterpart for the transmit frequency. Here a clash is resolved first by moving this
        /// field's own index. The power and tx_bw are then copied from the frequency record at the
        /// adjusted index, so the channel matches the frequency actually kept. Unlike the receive
        /// validator, this also runs in copy mode.
        /// </summary>
        public static bool NomeValidConstraintChannelTxFreq(INode self)
        {
            if (self.IsSelfValidating)
            {
                IListField listField = self as IListField;
                int index = listField.AbsIndex;

                IRecSet FreqRecs = self.GetSet("/root/ModelBlock/FrequencyBlock") as IRecSet;

                if ((self.Parent.GetChild("repeater") as IBoolField).Value == true)
                {
                    int rx_index = (self.Parent.GetChild("freq_ndx0") as IListField).AbsIndex;
                    if (rx_index == index)
                    {
                        //change tx freq index.
                        int max_freqs = Convert.ToInt32((self.GetField("/root/ErgoInfoBlock/ErgoWritableBlock/max_valid_freqs") as IRangeField).Value);
                        if (index >= max_freqs - 1)
                        {
                            index = 0;
                        }
                        else
                        {
                            index += 1;
                        }
                        listField.AbsIndex = index;

                        self.Document.Warning = "TTxFreqChangedWarning";
                    }
                }

                int tempindex = (FreqRecs[index, "power_level"] as IListField).AbsIndex;
                int temp_bw = (FreqRecs[index, "bandwidth"] as IListField).AbsIndex;
                if (tempindex == 0 || tempindex == 2 )
                {
                    (self.Parent.GetChild("power") as IListField).AbsIndex = 0;//high power
                }
                else 
                {
                    (self.Parent.GetChild("power") as IListField).AbsIndex = 1;//low power
                }
                if (temp_bw == 0 || temp_bw == 2 )
                {
                    (self.Parent.GetChild("tx_bw") as IListField).AbsIndex = 0;
                }
                else 
                {
                    (self.Parent.GetChild("tx_bw") as IListField).AbsIndex = 1;
                }
            }
            return self.ValidateConsInternal(self);
        }
        #endregion

        #region Internal_Editable_BW
        /// <summary>
        /// A channel's bandwidth is editable only when the frequency record it refers to has a
        /// bandwidth index other than 0 or 1. A negative offset, or one above the record total,
        /// gives false.
        /// </summary>
        private static bool Internal_Editable_BW(INode self, int offset)
        {
            IRecSet freqSet = self.GetSet("/root/ModelBlock/FrequencyBlock") as IRecSet;
            if (offset > freqSet.TotalNum || offset < 0)
            {
                return false;
            }
            IListField FreqBWField = freqSet[offset, "bandwidth"] as IListField;
            if (FreqBWField.AbsIndex == 0 || FreqBWField.AbsIndex == 1)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region NomeApplicableConstraintRxBW
        public static bool NomeApplicableConstraintRxBW(INode self)
        {
            return !Internal_Disable_Chan(self);
        }
        #endregion

        #region NomeEditableConstraintRxBW
        /// <summary>
        /// Receive bandwidth follows freq_ndx0 and transmit bandwidth (below) follows freq_ndx1, so
        /// each is editable according to its own frequency record.
        /// </summary>
        public static bool NomeEditableConstraintRxBW(INode self)
        {
            IListField Freq_ndx = self.Parent.GetChild("freq_ndx0") as IListField;
            int offset = Freq_ndx.AbsIndex;
            return Internal_Editable_BW(self, offset);
        }
        #endregion

        #region NomeVisibleConstraintTxBW
        public static bool NomeVisibleConstraintTxBW(INode self)
        {
            return !Internal_Disable_Repeater_Feature(self);
        }
        #endregion

        #region NomeApplicableConstraintTxBW
        public static bool NomeApplicableConstraintTxBW(INode self)
        {
            if (!Internal_Enable_Repeater_Bit(self))
            {
                return false;
            }
            return !Internal_Disable_Chan(self);
        }
        #endregion

        #region NomeEditableConstraintTxBW
        public static bool NomeEditableConstraintTxBW(INode self)
        {
            IListField Freq_ndx = self.Parent.GetChild("freq_ndx1") as IListField;
            int offset = Freq_ndx.AbsIndex;
            return Internal_Editable_BW(self, offset);
        }
        #endregion

        #region Internal_Disable_Repeater_Feature
        /// <summary>
        /// True when the model disables the repeater feature. The visibility rules for repeater,
        /// talkaround scan, Tx frequency, Tx bandwidth, Tx power and Code1 hide their fields on
        /// this.
        /// </summary>
        public static bool Internal_Disable_Repeater_Feature(INode self)
        {
            
            IBoolField repeater_feature = self.GetField("/root/ErgoInfoBlock/disable_repeater_feature") as IBoolField;
            return repeater_feature.Value;

        }
        #endregion

        #region Internal_Enable_Repeater
        /// <summary>
        /// Reads the repeater flag of the node's own record. In this class, only the Applicable
        /// rules for the transmit-side fields and Code1 call it, so those fields apply only to
        /// repeater channels.
        /// </summary>
        public static bool Internal_Enable_Repeater_Bit(INode self)
        {
            IBoolField repeater = self.Parent.GetChild("repeater") as IBoolField;
            return repeater.Value;

        }
        #endregion

        #region NomeEditableConstraintRepeater
        /// <summary>
        /// The repeater box is locked when fewer than two frequencies are valid, since repeater
        /// channels are kept on distinct receive and transmit indices.
        /// </summary>
        public static bool NomeEditableConstraintRepeater(INode self)
        {
            IRangeField maxFreqs = self.GetField("/root/ErgoInfoBlock/ErgoWritableBlock/max_valid_freqs") as IRangeField;
            int nSupportedFreqs = Convert.ToInt32(maxFreqs.Value);
            if (nSupportedFreqs < 2)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region NomeVisibleConstraintRepeater
        public static bool NomeVisibleConstraintRepeater(INode self)
        {
            return !Internal_Disable_Repeater_Feature(self);
        }
        #endregion

        #region NomeApplicableConstraintRepeater
        public static bool NomeApplicableConstraintRepeater(INode self)
        {
            return !Internal_Disable_Chan(self);
        }
        #endregion

        #region NomeValidConstraintRepeater    
        /// <summary>
        /// Turning repeater on enforces distinct receive and transmit indices in the channel at the
        /// cursor, stepping the transmit index with the same wrap rule as the frequency validators
        /// but without a warning. Turning it off clears talkaround_scan when the record has one.
        /// </summary>
        public static bool NomeValidConstraintRepeater(INode self)
        {
            if (self.IsSelfValidating)
            {
                if ((self as IBoolField).Value == true)
                {
                    //Check Tx_Freq != Rx_Freq
                    int nIndex = (self as IField).Cursor[0];
                    IRecSet channelSet = self.GetSet("/root/DynamicBlock/ChannelBlock") as IRecSet;
                    int rx_index = (channelSet[nIndex, "freq_ndx0"] as IListField).AbsIndex;
                    int tx_index = (channelSet[nIndex, "freq_ndx1"] as IListField).AbsIndex;
                    if (rx_index == tx_index)
                    {
                        int max_freqs = Convert.ToInt32((self.GetField("/root/ErgoInfoBlock/ErgoWritableBlock/max_valid_freqs") as IRangeField).Value);
                        if (tx_index >= max_freqs - 1)
                        {
                            tx_index = 0;
                        }
                        else
                        {
                            tx_index += 1;
                        }
                        (channelSet[nIndex, "freq_ndx1"] as IListField).AbsIndex = tx_index;
                    }

                }
                else
                {
                    if (self.Parent.GetChild("talkaround_scan") != null)
                    {
                        (self.Parent.GetChild("talkaround_scan") as IBoolField).Value = false;
                    }
                }
            }
            return self.ValidateConsInternal(self);
        }
        #endregion

        #region Internal_Editable_Power
        /// <summary>
        /// Power counterpart of Internal_Editable_BW: a channel's power is editable only when its
        /// frequency record's power_level index is neither 0 nor 1.
        /// </summary>
        private static bool Internal_Editable_Power(INode self, int offset)
        {
            IRecSet freqSet = self.GetSet("/root/ModelBlock/FrequencyBlock") as IRecSet;
            if (offset > freqSet.TotalNum || offset < 0)
            {
                return false;
            }
            IListField FreqPowerField = freqSet[offset, "power_level"] as IListField;
            if (FreqPowerField.AbsIndex == 1 || FreqPowerField.AbsIndex == 0)   //LOW and High
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Internal_Power_Control_Enable
        private static bool Internal_Power_Control_Enable(INode self)
        {
            IBoolField power_control = self.GetField("/root/ErgoInfoBlock/power_cntrl_enabled") as IBoolField;
            return power_control.Value;
        }
        #endregion

        #region NomeVisibleConstraintTalkaroundPower
        public static bool NomeVisibleConstraintTalkaroundPower(INode self)
        {
            return Internal_Power_Control_Enable(self);
        }
        #endregion

        #region NomeApplicableConstraintTalkaroundPower
        public static bool NomeApplicableConstraintTalkaroundPower(INode self)
        {
            return !Internal_Disable_Chan(self);
        }
        #endregion

        #region NomeEditableConstraintTalkaroundPower
        public static bool NomeEditableConstraintTalkaroundPower(INode self)
        {
            IListField Freq_ndx = self.Parent.GetChild("freq_ndx0") as IListField;
            int offset = Freq_ndx.AbsIndex;
            return Internal_Editable_Power(self, offset);
        }
        #endregion

        #region NomeVisibleConstraintTxPower
        /// <summary>
        /// Transmit power is shown only when the repeater feature is enabled and power control is
        /// on. Talkaround power needs only power control.
        /// </summary>
        public static bool NomeVisibleConstraintTxPower(INode self)
        {

            if (Internal_Disable_Repeater_Feature(self))
            {
                return false;
            }
            if (!Internal_Power_Control_Enable(self))
            {
                return false;
            }
            return true;
        }
        #endregion

        #region NomeApplicableConstraintTxPower
        public static bool NomeApplicableConstraintTxPower(INode self)
        {
            if (!Internal_Enable_Repeater_Bit(self))
            {
                return false;
            }
            if (Internal_Disable_Chan(self))
            {
                return false;
            }
            return true;
        }
        #endregion

        #region NomeEditableConstraintTxPower
        public static bool NomeEditableConstraintTxPower(INode self)
        {
            IListField Freq_ndx = self.Parent.GetChild("freq_ndx1") as IListField;
            int offset = Freq_ndx.AbsIndex;
            return Internal_Editable_Power(self, offset);
        }
        #endregion

        #region NomeApplicableConstraintCode0
        public static bool NomeApplicableConstraintCode0(INode self)
        {
            return !Internal_Disable_Chan(self);
        }
        #endregion

        #region NomeValidConstraintCode0
        /// <summary>
        /// Unused channel records pass without the standard check, so codes left in records beyond
        /// the active count cannot fail validation.
        /// </summary>
        public static bool NomeValidConstraintCode0(INode self)
        {
            if (Internal_Is_Unused_Channel(self))
            {
                return true;
            }
            return self.ValidateConsInternal(self);
        }
        #endregion

        #region NomeVisibleConstraintCode1
        public static bool NomeVisibleConstraintCode1(INode self)
        {
            return !Internal_Disable_Repeater_Feature(self);
        }
        #endregion

        #region NomeApplicableConstraintCode1
        public static bool NomeApplicableConstraintCode1(INode self)
        {
            if (!Internal_Enable_Repeater_Bit(self))
            {
                return false;
            }
            return !Internal_Disable_Chan(self);
        }
        #endregion

        #region NomeValidConstraintCode1
        public static bool NomeValidConstraintCode1(INode self)
        {
            if (Internal_Is_Unused_Channel(self))
            {
                return true;
            }
            return self.ValidateConsInternal(self);
        }
        #endregion

        #region NomeChoicesConstraintPL
        /// <summary>
        /// Builds the PL/DPL code list after a no-PL entry. It adds standard table codes, six
        /// custom PL codes, a run of inverted DPL codes and, on models with more than 213 codes,
        /// six customized DPL codes. count is the running label number starting at 1, and the list
        /// stops once count passes maxCodes.
        /// </summary>
        public static string[] NomeChoicesConstraintPL(INode self)
        {
            IResourceService res = ResourceServiceSingleton.LanguageResource();
            IRangeField maxCodes;

            string fw = self.Document.RadioInfor.FirmwareVersion;
            // Older firmware reads maxCodes_old instead of maxCodes. The version string must start
            // with 'R', characters 1-2 must parse to at most 1, and characters 4-5 must parse to
            // less than 7. For example, "R01.05..." gives 1 and 5 and uses the old limit.
            if ((fw[0] == 'R') && (Convert.ToInt16(fw.Substring(1, 2) ) <= 1) && (Convert.ToInt16(fw.Substring(4, 2)) <7)) // R1.06.30
            {
                maxCodes = self.GetField("/root/ErgoInfoBlock/maxCodes_old") as IRangeField;
            }
            else
            {
                maxCodes = self.GetField("/root/ErgoInfoBlock/maxCodes") as IRangeField;
            }

            string NoPLText = res.GetString("TNoPL", self.Document.Language);
            string sHz = res.GetString("THz", self.Document.Language);          //"Hz"
            string decimal_sep = res.GetString("TDot", self.Document.Language); //"."
            string DPL_str = res.GetString("TDpl", self.Document.Language);      // "DPL" 
            List<string> strList = new List<string>();
            strList.Add(NoPLText);
            int count = 1;
            for (int temp = 0; temp < NomeCons.PLTABLE.Length; temp++)
            {
                // The check runs before each entry, so maxCodes.Value is the highest label number.
                // With maxCodes 50 and a table of at least 50 codes, the list has the no-PL entry
                // plus entries 1 to 50.
                if (count > maxCodes.Value)
                {
                    return strList.ToArray();
                }
                string str = String.Format("{0} - {1}", count, NomeCons.PLTABLE[temp]);
                // Table strings use ".", "Hz" and "DPL"; each is replaced only when the language
                // resource gives something else.
                if (decimal_sep != ".")
                {
                    str = str.Replace(".", decimal_sep);
                }
                if (sHz != "Hz")
                {
                    str = str.Replace("Hz", sHz);
                }
                if (DPL_str != "DPL")
                {
                    str = str.Replace("DPL", DPL_str);
                }
                strList.Add(str);
                count++;
            }

            string CustomPLText = res.GetString("TCustomPL", self.Document.Language); //"Custom PL"
            for (int temp = 0; temp < 6; temp++)
            {
                if (count > maxCodes.Value)
                {
                    return strList.ToArray();
                }
                string name = String.Format("{0}{1}", "/root/DynamicBlock/custom_pl", temp);
                IRangeField custom_pl = self.GetField(name) as IRangeField;

                // The decimal separator is inserted before the last digit of the custom value. For
                // example, 1234 becomes "123.4", so with count 40 the entry reads "40 - " followed
                // by the TCustomPL text, "(123.4" and the THz text.
                string str = String.Format("{0} - {1} ({2} {3})", count, CustomPLText, custom_pl.Value.ToString().Insert(custom_pl.Value.ToString().Length - 1, decimal_sep), sHz);
                strList.Add(str);
                count++;
            }




            //Generate inverted dpl items
            string InvertedDPLText = res.GetString("TInvertedDPL", self.Document.Language); //"Inv DPL"
            // The inverted run ends at 213, or at maxCodes.Value when that is smaller. The loop
            // below has no maxCodes check of its own and is bounded by this value alone.
            int nStandardInvDPLStart = 213;
            if (maxCodes.Value < 213)
            {
                nStandardInvDPLStart = Convert.ToInt32(maxCodes.Value);
            }

            // Each inverted entry is labelled with count minus 91; for example, count 150 gives
            // "150 -", the TInvertedDPL text and 59. When count has already reached the end value,
            // the loop adds nothing.
            for (; count < nStandardInvDPLStart; count++)
            {
                int maxstandardcodeindex = count - 91;
                string index = String.Format("{0} - {1} {2}", count, InvertedDPLText, maxstandardcodeindex);
                strList.Add(index);
            }

            //Generate one standard inverted dpl code
            {
                // One more inverted entry is added at the end value, labelled with the end value
                // minus 91 plus 1, so 213 gives 123. count is advanced past it.
                int maxinvdplindex = nStandardInvDPLStart - 91 + 1; // one extra standard DPL code
                string indexinvdplstart = String.Format("{0} - {1} {2}", nStandardInvDPLStart, InvertedDPLText, maxinvdplindex);
                count++;
                strList.Add(indexinvdplstart);
            }

            //Don't show inverted dpl code if model doesn't support.
            if (maxCodes.Value > 213)
            {

                //Generate customized inverted dpl code
                string CustomizedDPLText = res.GetString("TCustomizedDPL", self.Document.Language);
                for (int i = 0; i < 6; i++)
                {
                    if (count > maxCodes.Value)
                    {
                        return strList.ToArray();
                    }

                    string name = String.Format("{0}{1}", "/root/DynamicBlock/custom_dpl", i);
                    IRangeField custom_dpl = self.GetField(name) as IRangeField;

                    // Customized DPL values are shown in octal, padded to three digits; for
                    // example, 23 becomes "027".
                    string sindex = String.Format("{0} - {1} ({2})", count, CustomizedDPLText, Convert.ToString((UInt32)(custom_dpl.Value), 8).PadLeft(3, '0'));
                    strList.Add(sindex);
                    count++;
                }
            }


            return strList.ToArray();
        }
        #endregion

        #region NomeApplicableConstraintRepeaterModeStr
        public static bool NomeApplicableConstraintRepeaterModeStr(INode self)
        {
            return !Internal_Disable_Chan(self);
        }
        #endregion

        #region NomeVisibleConstraintRepeaterModeStr
        /// <summary>
        /// The repeater mode text shows only on channels with repeater off.
        /// </summary>
        public static bool NomeVisibleConstraintRepeaterModeStr(INode self)
        {
            IBoolField repeater = self.Parent.GetChild("repeater") as IBoolField;
            return !repeater.Value;
        }
        #endregion

        #region NomeVisibleConstraintAutoScan
        /// <summary>
        /// Auto scan is offered only on models without a display, and then only when scan mode is
        /// not disabled.
        /// </summary>
        public static bool NomeVisibleConstraintAutoScan(INode self)
        {
            #region Check Display Feature
            IBoolField displayFeature = self.GetField("/root/ErgoInfoBlock/isDisplay") as IBoolField;
            if (displayFeature.Value)
            {
                return false;
            }
            #endregion

            IBoolField scanFeature = self.GetField("/root/ErgoInfoBlock/disable_scan_mode") as IBoolField;
            return !scanFeature.Value;
        }
        #endregion

        #region NomeApplicableConstraintAutoScan
        public static bool NomeApplicableConstraintAutoScan(INode self)
        {
            return !Internal_Disable_Chan(self);
        }
        #endregion

        #region NomeMaxConstraintNumCh
        /// <summary>
        /// The upper bound for the number of channels is the model's maxChannels value, read each
        /// time the rule is evaluated.
        /// </summary>
        public static double NomeMaxContraintNumCh(INode self)
        {
            IRangeField maxChannels = self.GetField("/root/ErgoInfoBlock/maxChannels") as IRangeField;
            return maxChannels.Value;
        }
        #endregion
    }
}
