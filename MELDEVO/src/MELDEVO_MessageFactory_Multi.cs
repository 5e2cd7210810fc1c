/*
 * Defines the request and reply classes for the device's text commands, all but one derived from
 * TcpIpMessage. Each constructor sets _meldevo to a command constant and uses _set to mark a
 * setter or a getter. Setter constructors also put the arguments into Value, joined with commas.
 * The overrides of CheckReturnedValue, AdjustMessageValue or AnalyseAnswer split the device reply
 * on commas or newlines and check the field count. They then write the parsed fields into
 * _mapAnswers under Identifier keys, and most return false when the count or a conversion fails.
 * MsgEndQuery has no members and only derives from ThreadedQueue.ThreadObject.
 */
using System;
using System.Collections.Generic;
using MELDEVO;

namespace MELDEVO
{
    /// <summary>
    /// Setter command that carries no Value of its own and is marked as not queryable through
    /// _canQuery; reply handling is left entirely to TcpIpMessage.
    /// </summary>
    public class MsgFactoryDefault : TcpIpMessage
    {
        public MsgFactoryDefault()
        {
            _meldevo = Commands.COMMAND_FACTORY_DEFAULT;
            _set = true;
            _canQuery = false;
        }
    }

    /// <summary>
    /// Setter that sends the chosen reset mode as its numeric text and accepts the reply if its
    /// first field echoes that number.
    /// </summary>
    public class MsgResetPeakValues : TcpIpMessage
    {
        /// <summary>
        /// eMode
        /// </summary>
        public enum eMode { MaxVal = 0, MinVal = 1, BothVals = 2 } ;
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="mode"></param>
        public MsgResetPeakValues(eMode mode)
        {
            _meldevo = Commands.COMMAND_RESET_PEAK_VALUES;
            _canQuery = false;
            _set = true;
            // Value holds the enum's integer as text: MaxVal gives "0", MinVal gives "1", BothVals
            // gives "2".
            Value = ((int)mode).ToString();
        }
        /// <summary>
        /// CheckReturnedValue
        /// </summary>
        /// <param name="p_ReturnedValue"></param>
        /// <returns></returns>
        protected override bool CheckReturnedValue(string p_ReturnedValue)
        {
            // Only the first comma-separated field is compared, and any further fields are
            // ignored. With Value "2", the reply "2,x" passes and "1,x" fails. Nothing is written
            // to _mapAnswers.
            string[] mInt = p_ReturnedValue.Split(',');
            if (mInt[0] != Value)
                return false;
            return true;
        }
    }

    /// <summary>
    /// Base for getters whose reply is one boolean field; subclasses supply _meldevo and the
    /// _identifier under which SetReturnedBool stores the answer.
    /// </summary>
    public class MsgSingleCheck : TcpIpMessage
    {
        protected Identifier _identifier;
        public MsgSingleCheck()
        {
            _set = false;
        }
        protected override bool CheckReturnedValue(string retval)
        {
            // With _adjustMessageVal set, the reply is rewritten first, with toSend false for the
            // incoming direction. The bool that AdjustMessageValue returns is ignored, so a value
            // it rejects is still passed on unchanged to SetReturnedBool.
            if (_adjustMessageVal)
                AdjustMessageValue(ref retval, _identifier, false);
            return this.SetReturnedBool(retval, _identifier);
        }
    }
    /// <summary>
    /// Getter for the reset state. It sets _adjustMessageVal and supplies an inverting
    /// AdjustMessageValue, but its own CheckReturnedValue replaces the one in MsgSingleCheck.
    /// </summary>
    public class MsgReset : MsgSingleCheck
    {
        public MsgReset()
        {
            _meldevo = Commands.COMMAND_RESET;
            _set = false;            
            _identifier = Identifier.Reset;
            _adjustMessageVal = true;
        }
        /// <summary>
        /// Because this override does not call the MsgSingleCheck version, the AdjustMessageValue
        /// call made there does not run for this reply.
        /// </summary>
        protected override bool CheckReturnedValue(string p_ReturnedValue)
        {
            string[] mInt = p_ReturnedValue.Split(',');
            // Exactly two comma fields are required: "1,5" is accepted, while "1" or "1,5,7"
            // returns false. Only the first field is stored.
            if (mInt.Length != 2)
                return false;

            return this.SetReturnedBool(mInt[0], _identifier);
        }
        /// <summary>
        /// Swaps "0" and "1" whatever the direction or identifier, so "0" becomes "1" and "1"
        /// becomes "0". Any other text returns false and leaves value untouched.
        /// </summary>
        protected override bool AdjustMessageValue(ref String value, Identifier identifier, bool toSend)
        {
            switch (value)
            {
                case "0":
                    value = "1";
                    break;
                case "1":
                    value = "0";
                    break;
                default:
                    return false;
            }
            return true;
        }
	}

    /// <summary>
    /// Boolean getter; _adjustMessageVal stays unset here, so the reply is stored without
    /// inversion.
    /// </summary>
    public class MsgResetPolarity : MsgSingleCheck
    {
        public MsgResetPolarity()
        {
            _meldevo = Commands.COMMAND_RESET_POLARITY;
            _set = false;            
            _identifier = Identifier.ResetPolarity;
        }
    }

    /// <summary>
    /// Boolean getter whose single reply field is stored under AutoScaleAllowed without adjustment.
    /// </summary>
    public class MsgAutoScaleAllow : MsgSingleCheck
    {
        public MsgAutoScaleAllow()
        {
            _meldevo = Commands.COMMAND_AUTOSCALE_ALLOW;
            _set = false;          
            _identifier = Identifier.AutoScaleAllowed;
        }
    }

    /// <summary>
    /// Base for getters of one float. The constructor stores an inclusive range that only
    /// CheckRange reads, and subclasses set _meldevo and _identifier.
    /// </summary>
    public class MsgSingleFloat : TcpIpMessage
    {
        protected Identifier _identifier;
        protected float _minVal;
        protected float _maxVal;

        public MsgSingleFloat(float minVal, float maxVal)
        {
            _minVal = minVal;
            _maxVal = maxVal;
            _set = false;
        }
        /// <summary>
        /// Parses in device format and returns false for unparsable text. Both bounds are
        /// inclusive, so a value equal to _minVal or _maxVal passes.
        /// </summary>
        protected virtual bool CheckRange(string value)
        {
            float mVal;
            if (!Transmute.StringToFloat(value, out mVal, ConversionHint.StringIsDevice))
                return false;

            return _minVal <= mVal && _maxVal >= mVal;
        }
        /// <summary>
        /// The reply is stored through SetReturnedFloat without being checked against the range.
        /// </summary>
        protected override bool CheckReturnedValue(string retval)
        {
            return this.SetReturnedFloat(retval, _identifier);
        }
    }
    /// <summary>
    /// Float getter for the data stream rate, built with the range 0 to float.MaxValue.
    /// </summary>
    public class MsgDataStreamRate : MsgSingleFloat
    {
        public MsgDataStreamRate() : base(0, float.MaxValue)
        {
            _meldevo = Commands.COMMAND_DATA_STREAM_RATE;
            _identifier = Identifier.DataStreamRate;
        }
    }

    /// <summary>
    /// Float getter built with the full float range, so negative values also lie inside it.
    /// </summary>
    public class MsgChannelOverloadReserve : MsgSingleFloat
    {
        public MsgChannelOverloadReserve() : base(float.MinValue, float.MaxValue)
        {
            _meldevo = Commands.COMMAND_CH_OVERLOAD_RESERVE;
            _identifier = Identifier.ChannelOverloadReserve;
        }
    }

    /// <summary>
    /// Float getter for the channel high-pass setting, range 0 to float.MaxValue.
    /// </summary>
    public class MsgChannelHPF : MsgSingleFloat
    {
        public MsgChannelHPF() : base(0, float.MaxValue)
        {
            _meldevo = Commands.COMMAND_CH_HPF;
            _identifier = Identifier.ChannelHPF;
        }
    }

    /// <summary>
    /// Float getter for the output offset voltage, full float range.
    /// </summary>
    public class MsgChannelOutOffset : MsgSingleFloat
    {
        public MsgChannelOutOffset() : base(float.MinValue, float.MaxValue)
        {
            _meldevo = Commands.COMMAND_CH_OUT_OFFSET;
            _identifier = Identifier.OutOffsetVoltage;
        }
    }

    /// <summary>
    /// Float getter for the channel low-pass setting, range 0 to float.MaxValue.
    /// </summary>
    public class MsgChannelLPF : MsgSingleFloat
    {
        public MsgChannelLPF() : base(0, float.MaxValue)
        {
            _meldevo = Commands.COMMAND_CH_LPF;
            _identifier = Identifier.ChannelLPF;
        }
    }

    /// <summary>
    /// Float getter whose value is scaled by 1e-12 between the form used here and the device form.
    /// The range spans all floats, so CheckRange only rejects text that does not parse.
    /// </summary>
    public class MsgChannelSensorSensitivity : MsgSingleFloat
    {
        public MsgChannelSensorSensitivity() : base(float.MinValue, float.MaxValue)
        {
            _meldevo = Commands.COMMAND_CH_SENSOR_SENSITIVITY;
            _identifier = Identifier.ChannelSensorSensitivity;
            _adjustMessageVal = true;
        }
        /// <summary>
        /// Multiplies by 1e-12 when sending and divides by 1e-12 when receiving. For example, "5"
        /// goes out as 5e-12, and a received 5e-12 comes back as 5. Zero or unparsable text returns
        /// false and leaves value as it was.
        /// </summary>
        protected override bool AdjustMessageValue(ref String value, Identifier identifier, bool toSend)
        {
            if (toSend)
            {
                // Only the outgoing direction goes through CheckRange before the conversion.
                if (!CheckRange(value))
                    return false;
            }
            //adjust message value
            float mVal;
            if (!Transmute.StringToFloat(value, out mVal, ConversionHint.StringIsDevice))
                return false;

            // Zero is refused in both directions, even though the scaling itself would handle it.
            if (mVal == 0)
                return false;

            if (toSend)
                mVal = mVal * 1e-12f;            
            else
                mVal = mVal / 1e-12f;

            // value is overwritten only after every check has passed, so a false return leaves the
            // caller's text intact.
            value = Transmute.FloatToString(mVal, ConversionHint.StringIsDevice);
            return true;
        }
    }

    /// <summary>
    /// Base for getters whose reply is stored as raw text under _identifier. If a subclass sets
    /// _set, the reply must also equal Value exactly, case included.
    /// </summary>
    public class MsgSingleString : TcpIpMessage
    {
        protected Identifier _identifier;
        public MsgSingleString() { _set = false; }
        protected override bool CheckReturnedValue(string p_ReturnedValue)
        {
            if (_set && (p_ReturnedValue != Value))
                return false;

            // Assigning through the indexer replaces any earlier answer stored under the same
            // identifier.
            _mapAnswers[_identifier] = p_ReturnedValue;
            return true;
        }
    }
    /// <summary>
    /// String getter for the engineering unit; _set stays false, so no echo comparison is made.
    /// </summary>
    public class MsgEngineeringUnit : MsgSingleString
    {
        public MsgEngineeringUnit()
        {
            _meldevo = Commands.COMMAND_ENGINEERING_UNIT;            
            _identifier = Identifier.EngineeringUnit;
        }
    }

    /// <summary>
    /// String getter whose reply is stored under the MACAddress identifier.
    /// </summary>
    public class MsgEthernetAddress : MsgSingleString
    {
        public MsgEthernetAddress()
        {
            _meldevo = Commands.COMMAND_ETHERNET_ADDRESS;            
            _identifier = Identifier.MACAddress;
        }
    }

    /// <summary>
    /// String getter for the device name.
    /// </summary>
    public class MsgDeviceName : MsgSingleString
    {        
        public MsgDeviceName()
        {
            _meldevo = Commands.COMMAND_DEVICE_NAME;
            _identifier = Identifier.DeviceName;
        }
    }

    /// <summary>
    /// Integer getter; the single reply field is parsed by SetReturnedInt under
    /// ChannelAnalogOutMode.
    /// </summary>
    public class MsgChannelAnalogOutMode : TcpIpMessage
    {        
        public MsgChannelAnalogOutMode()
        {
            _meldevo = Commands.COMMAND_CH_ANALOG_OUT_MODE;
            _set = false;
        }
        protected override bool CheckReturnedValue(string retval)
        {
            return this.SetReturnedInt(retval, Identifier.ChannelAnalogOutMode);
        }
    }

    /// <summary>
    /// Integer getter for the stream enable state; the public _FromLineRec field is not read by
    /// this class.
    /// </summary>
    public class MsgDataStreamEnable : TcpIpMessage
    {
        public bool _FromLineRec = false;
        public MsgDataStreamEnable()
        {
            _meldevo = Commands.COMMAND_DATA_STREAM_ENABLED;
            _set = false;
        }
        protected override bool CheckReturnedValue(string retval)
        {
            return this.SetReturnedInt(retval, Identifier.DataStreamEnable);
        }
    }

    /// <summary>
    /// Carries the RGB LED command with _set left false in both constructors. The colour form
    /// passes its argument to SetMessage under RGBColor, and reply handling is left to
    /// TcpIpMessage.
    /// </summary>
    public class MsgSetRGBLED : TcpIpMessage
    {
        public MsgSetRGBLED()
        {
            _meldevo = Commands.COMMAND_SET_RGB_LED;
            _set = false;
        }
        public MsgSetRGBLED(string p_Color)
        {
            _meldevo = Commands.COMMAND_SET_RGB_LED;
            _set = false;
            this.SetMessage(p_Color, Identifier.RGBColor);
        }
    }
    /// <summary>
    /// Getter whose reply is "voltage,unitValue,overload": two floats and one int.
    /// </summary>
    public class MsgChannelValue : TcpIpMessage
    {
        /// <summary>
        /// The command text is held in a static field and copied into _meldevo by the constructor.
        /// </summary>
        private static string _thisMeldevo = Commands.COMMAND_CH_VALUE;
        public MsgChannelValue()
        {
            _meldevo = _thisMeldevo;
            _set = false;
        }
        protected override bool CheckReturnedValue(string retval)
        {
            string[] mRead = retval.Split(',');
            if(mRead.Length != 3)
                return false;
            // All three fields are parsed before the combined test, so fields that parse stay in
            // _mapAnswers even when another field fails and false is returned.
            bool mbRead0 = SetReturnedFloat(mRead[0], Identifier.ChannelValueOutputVoltage);
            bool mbRead1 = SetReturnedFloat(mRead[1], Identifier.ChannelValueOutputUnit);
            bool mbRead2 = SetReturnedInt(mRead[2], Identifier.ChannelValueOverload);
            if (mbRead0 && mbRead1 && mbRead2)
                return true;
            return false;
        }
    }


    /// <summary>
    /// Getter for peak values. The reply has four floats in the order voltage min, voltage max,
    /// unit min, unit max, parsed with the non-device conversion flag.
    /// </summary>
    public class MsgChannelGetPeakValues : TcpIpMessage
    {
        private static string _thisMeldevo = Commands.COMMAND_CH_GET_PEAK_VALUES;
        public MsgChannelGetPeakValues()
        {
            _meldevo = _thisMeldevo;
            _set = false;
        }
        protected override bool CheckReturnedValue(string retval)
        {
            string[] mRead = retval.Split(',');
            if (mRead.Length != 4)
                return false;
            float mRetValMax, mRetValMin, mRetValUnitMin, mRetValUnitMax;
            // The || chain stops at the first field that fails to parse, and nothing is stored in
            // _mapAnswers on that path.
            if (!Transmute.StringToFloat(mRead[0], out mRetValMin, false) ||
                !Transmute.StringToFloat(mRead[1], out mRetValMax, false) ||
                !Transmute.StringToFloat(mRead[2], out mRetValUnitMin, false) ||
                !Transmute.StringToFloat(mRead[3], out mRetValUnitMax, false))
            {
                // Only a parse failure sets _success to "notok"; a wrong field count returns false
                // without touching it.
                this._success = "notok";
                return false;
            }
            this._mapAnswers[Identifier.ChannelPeakValueVoltageMax] = Transmute.FloatToString(mRetValMax, false);
            this._mapAnswers[Identifier.ChannelPeakValueVoltageMin] = Transmute.FloatToString(mRetValMin, false);
            this._mapAnswers[Identifier.ChannelPeakValueUnitMax] = Transmute.FloatToString(mRetValUnitMax, false);
            this._mapAnswers[Identifier.ChannelPeakValueUnitMin] = Transmute.FloatToString(mRetValUnitMin, false);
            // The derived span is unit max minus unit min: for unit min -2.5 and unit max 20,
            // UnitDiff is 22.5.
            this._mapAnswers[Identifier.ChannelPeakValueUnitDiff] = Transmute.FloatToString(mRetValUnitMax - mRetValUnitMin, false);
            return true;
        }
    }


    /// <summary>
    /// Reads or sets the network settings as one five-field value
    /// "mode,address,port,netmask,gateway".
    /// </summary>
    public class MsgIPAddress : TcpIpMessage
    {
        private static string _thisMeldevo = Commands.COMMAND_IP_ADDRESS;

        public MsgIPAddress()
        {
            _meldevo = _thisMeldevo;
            _set = false;
        }

        /// <summary>
        /// MsgIPAddress
        /// </summary>
        /// <param name="p_DHCP_mode">0=manual 1=DHCP</param>
        /// <param name="p_IP_address">IP address</param>
        /// <param name="p_telnet_port">telnet port</param>
        /// <param name="p_subnet_mode">Netmask</param>
        /// <param name="p_IP_router">Gateway</param>
        public MsgIPAddress(string p_DHCP_mode, string p_IP_address, string p_telnet_port ,string p_subnet_mode, string p_IP_router)
        {
            _meldevo = _thisMeldevo;
            _set = true;
            // Maps the caller's DHCP flag to the device code: "1" becomes "2", and any other text,
            // including "0", becomes "1".
            string mDHCP_mode = "1";
            if(p_DHCP_mode == "1")
                mDHCP_mode = "2";
            // Fields are joined as given, with no validation of address, port or mask text.
            Value = mDHCP_mode + "," + p_IP_address + "," + p_telnet_port + "," + p_subnet_mode + "," + p_IP_router;
        }
        protected override bool CheckReturnedValue(string retval)
        {
            string[] mRead = retval.Split(',');
            if(mRead.Length != 5)
                return false;
            int mDHCP_mode;
            int mtelnet_port;
            // Only the mode and the port must parse as integers. The address, mask and gateway
            // fields are kept as the raw text of the reply.
            if (!Transmute.ToInt(mRead[0], out mDHCP_mode) || !Transmute.ToInt(mRead[2], out mtelnet_port))
                return false;
            
            string mIPaddress = mRead[1];            
            string mSubnetMask = mRead[3];            
            string mGateway = mRead[4];            
            // Reverses the mapping used when sending: device mode 1 is reported as "0", and every
            // other integer, 2 included, is reported as "1".
            _mapAnswers[Identifier.DHCPMode] = (mDHCP_mode == 1 ? "0" : "1");
            _mapAnswers[Identifier.IPAddress] = mIPaddress;
            // The port is stored as the text of the parsed integer, not as the reply's own
            // characters.
            _mapAnswers[Identifier.TelnetPort] = mtelnet_port.ToString();
            _mapAnswers[Identifier.SubnetMask] = mSubnetMask;
            _mapAnswers[Identifier.DefaultGateway] = mGateway;

            return true;
        }
    }


    /// <summary>
    /// Reads both limit switches of a channel or sets one of them. _switch, _threshold, _polarity
    /// and _hysteresis keep the requested values so AnalyseAnswer can compare them with the
    /// device's echo.
    /// </summary>
    public class MsgChannelLimitSwitch : TcpIpMessage
    {
        private static string _thisMeldevo = Commands.COMMAND_CH_LIMIT_SWITCH;
        private int _switch;
        private float _threshold;
        private int _polarity;
        private float _hysteresis;
        /// <summary>
        /// _shortset is true by default and false only in the set constructor; on the set path,
        /// true causes an ok reply to be reported as failure.
        /// </summary>
        private bool _shortset = true;

        //get version
        public MsgChannelLimitSwitch()
        {
            _meldevo = _thisMeldevo;
            _set = false;
        }

        //set version
        public MsgChannelLimitSwitch(int p_switch, string p_threshold, string p_polarity, string p_hysteresis)
        {
            _meldevo = _thisMeldevo;
            _set = true; 
            _shortset = false;
            _switch = p_switch;
            Transmute.StringToFloat(p_threshold, out _threshold, false);
            Transmute.ToInt(p_polarity, out _polarity);
            Transmute.StringToFloat(p_hysteresis, out _hysteresis, false);
            Value = p_switch + "," + p_threshold + "," + p_polarity + "," + p_hysteresis;
        }

        protected override bool AnalyseAnswer(string answer)
        {
            // _success starts as "notok" and becomes "ok" only where every check has passed.
            _success = "notok";
            if (_set)
            {
                string mReturnValue;
                if (!CommandWasSuccessfull(answer, out mReturnValue))
                    return false;
                if (_shortset)
                    return false;
                int setSwitch = 0;
                int setPolarity = 0;
                float setThreshold = 0;
                float setHyst = 0;

                // The echo must be four fields, "switch,threshold,polarity,hysteresis". If it has
                // another shape, false is returned.
                if (ReadSwitch(mReturnValue, ref setSwitch, ref setThreshold, ref setPolarity, ref setHyst))
                {
                    // The requested hysteresis is made positive, so a request of -0.5 is compared
                    // as 0.5 against the echoed value, which is not changed.
                    if (_hysteresis < 0 )
                    {
                        _hysteresis = _hysteresis * -1; // hyst is negative on MELDEVO... for better readability it is changed to an positive val here
                    }
                    // Switch and polarity must match exactly. Threshold and hysteresis are
                    // compared through Transmute.IsInRange with 1f as its tolerance argument
                    // instead of by equality.
                    if (_switch == setSwitch && _polarity == setPolarity && Transmute.IsInRange(setThreshold, _threshold, 1f) && Transmute.IsInRange(setHyst, _hysteresis, 1f))
                    {
                        _success = "ok";
                        // Device switch 1 fills the Switch0 keys, and any other echoed switch
                        // number fills the Switch1 keys.
                        if (setSwitch == 1)
                        {
                            _mapAnswers[Identifier.ChannelLimitSwitch0Threshold] = Transmute.FloatToString(setThreshold, false);
                            _mapAnswers[Identifier.ChannelLimitSwitch0Polarity] = setPolarity.ToString();
                            _mapAnswers[Identifier.ChannelLimitSwitch0Hysteresis] = Transmute.FloatToString(setHyst, false);
                        }
                        else
                        {
                            _mapAnswers[Identifier.ChannelLimitSwitch1Threshold] = Transmute.FloatToString(setThreshold, false);
                            _mapAnswers[Identifier.ChannelLimitSwitch1Polarity] = setPolarity.ToString();
                            _mapAnswers[Identifier.ChannelLimitSwitch1Hysteresis] = Transmute.FloatToString(setHyst, false);
                        }
                        return true;
                    }
                }
                return false;
            }
            // The query reply must be exactly two newline-separated lines. Each is trimmed of
            // _charsToTrim and lowercased, then reduced by CommandWasSuccessfull to its payload,
            // which is written back into the same array slot.
            string[] mReturnValues = answer.Split('\n');
            if (mReturnValues.Length != 2)
                return false;
            int i;
            string[] mLines = new string[mReturnValues.Length];
            for (i = 0; i < mReturnValues.Length; i++)
            {
                mLines[i] = mReturnValues[i].TrimStart(_charsToTrim).TrimEnd(_charsToTrim).ToLower();
            }

            if(!CommandWasSuccessfull(mLines[0], out mLines[0]) ||
                !CommandWasSuccessfull(mLines[1], out mLines[1]))
                return false;

            int[] rSwitch = new int[2] ;
            int[] rPolarity = new int[2];
            float[] rThreshold = new float[2]; 
            float[] rHyst = new float[2];
            if (!this.ReadSwitch(mLines[0], ref rSwitch[0], ref rThreshold[0], ref rPolarity[0], ref rHyst[0]) ||
                !this.ReadSwitch(mLines[1], ref rSwitch[1], ref rThreshold[1], ref rPolarity[1], ref rHyst[1]))
                return false;
            // Converts the device's 1-based switch numbers to array indexes. Both must end up as 0
            // or 1 and differ, so the two lines must describe switch 1 and switch 2 in either
            // order.
            rSwitch[0] -= 1;
            rSwitch[1] -= 1;

            if (rSwitch[0] < 0 || rSwitch[0] > 1 || rSwitch[1] < 0 || rSwitch[1] > 1 || rSwitch[0] == rSwitch[1])
                return false;


            _mapAnswers[Identifier.ChannelLimitSwitch0Threshold] = Transmute.FloatToString(rThreshold[rSwitch[0]], false);
            _mapAnswers[Identifier.ChannelLimitSwitch0Polarity] = rPolarity[rSwitch[0]].ToString();
            _mapAnswers[Identifier.ChannelLimitSwitch0Hysteresis] = Transmute.FloatToString(rHyst[rSwitch[0]], false);
            _mapAnswers[Identifier.ChannelLimitSwitch1Threshold] = Transmute.FloatToString(rThreshold[rSwitch[1]], false); ;
            _mapAnswers[Identifier.ChannelLimitSwitch1Polarity] = rPolarity[rSwitch[1]].ToString();
            _mapAnswers[Identifier.ChannelLimitSwitch1Hysteresis] = Transmute.FloatToString(rHyst[rSwitch[1]], false);
            this._success = "ok";
            return true;

        }
        /// <summary>
        /// Parses one "switch,threshold,polarity,hysteresis" line. The ref arguments are written
        /// only when all four fields convert, so on false the caller's values stay unchanged.
        /// </summary>
        private bool ReadSwitch(string line, ref int p_switch, ref float p_threshold, ref int p_polarity, ref float p_hysterisis)
        {
            string[] mRead = line.Split(',');
            if (mRead.Length != 4)
                return false;
            int rSwitch;
            int rPolarity;
            float rThreshold;
            float rHyst;
            if (Transmute.ToInt(mRead[0], out rSwitch) &&
                Transmute.StringToFloat(mRead[1], out rThreshold, false) &&
                Transmute.ToInt(mRead[2], out rPolarity) &&
                Transmute.StringToFloat(mRead[3], out rHyst, false))
            {
                p_switch = rSwitch;
                p_polarity = rPolarity;
                p_threshold = rThreshold;
                p_hysterisis = rHyst;
                return true;
            }
            return false;
        }
    }



    /// <summary>
    /// Reads or sets the data stream target as "address,port".
    /// </summary>
    public class MsgDataStreamTarget : TcpIpMessage
    {
        public MsgDataStreamTarget()
        {
            _meldevo = Commands.COMMAND_DATA_STREAM_TARGET;
            _set = false;
        }
        public MsgDataStreamTarget(string address, string port)
        {
            _meldevo = Commands.COMMAND_DATA_STREAM_TARGET;
            _set = true;
            Value = address + "," + port;
        }

        protected override bool CheckReturnedValue(string retval)
        {
            string[] mRead = retval.Split(',');
            if (mRead.Length != 2)
                return false;
            // The address is stored before the port is parsed, so it stays in _mapAnswers even
            // when the port fails and false is returned.
            _mapAnswers[Identifier.DataStreamAddress] = mRead[0];
            return SetReturnedInt(mRead[1], Identifier.DataStreamPort);
        }
    }



    /// <summary>
    /// Reads both digital outputs or sets one as "outputNo,enable,inverted,mode". The set path
    /// checks the echo itself, and the query path expects one line per output.
    /// </summary>
    public class MsgDigitalOutput : TcpIpMessage
    {
        public MsgDigitalOutput()
        {
            _meldevo = Commands.COMMAND_DIGITAL_OUTPUT;
            _set = false;
        }
        public MsgDigitalOutput(string p_outputNo, string p_enable, string p_inverted, string p_mode)
        {
            _meldevo = Commands.COMMAND_DIGITAL_OUTPUT;
            _set = true;
            Value = p_outputNo + "," + p_enable + "," + p_inverted + "," + p_mode;
        }

        protected override bool AnalyseAnswer(string answer)
        {
            _success = "notok";
            if (_set)
            {
                try
                {
                    string mReturnValue;
                    if (!CommandWasSuccessfull(answer, out mReturnValue))
                        return false;
                    // The result of CheckReturnedValue is discarded; the echo is then parsed again
                    // by ReadDigitalOutput, and that result is what counts.
                    CheckReturnedValue(mReturnValue);
                    int setOutputNo = 0;
                    int setEnable = 0;
                    int setInverted = 0;
                    int setMode = 0;

                    if (!ReadDigitalOutput(mReturnValue, ref setOutputNo, ref setEnable, ref setInverted, ref setMode))
                        return false;
                    // Output 1 fills the ...0 keys and output 2 fills the ...1 keys. Any other
                    // output number returns false with _success still "notok".
                    switch (setOutputNo)
                    {
                        case 1:
                            _mapAnswers[Identifier.DigitalOutputEnable0] = setEnable.ToString();
                            _mapAnswers[Identifier.DigitalOutputInverted0] = setInverted.ToString();
                            _mapAnswers[Identifier.DigitalOutputMode0] = setMode.ToString();
                            break;
                        case 2:
                            _mapAnswers[Identifier.DigitalOutputEnable1] = setEnable.ToString();
                            _mapAnswers[Identifier.DigitalOutputInverted1] = setInverted.ToString();
                            _mapAnswers[Identifier.DigitalOutputMode1] = setMode.ToString();
                            break;
                        default:
                            return false;
                    }
                    this._success = "ok";
                    return true;
                }
                catch (Exception ex)
                {
                    // An exception on the set path is shown to the user in a Windows Forms message
                    // box and reported as failure.
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                    return false;
                }
            }
            // The query reply is split by the inherited Split helper and must give exactly two
            // lines. Unlike the limit-switch query, the lines are passed to CommandWasSuccessfull
            // without trimming or lowercasing.
            string[] mReturnValues = Split(answer,"\n\r");
            if (mReturnValues.Length != 2)
                return false;
            string[] mLines = mReturnValues;

            if(!CommandWasSuccessfull(mLines[0], out mLines[0]) ||
                !CommandWasSuccessfull(mLines[1], out mLines[1]))
                return false;

            int[] rOutputNo = new int[2];
            int[] rEnable = new int[2] ;
            int[] rInverted = new int[2];
            int[] rMode = new int[2];
            if (!this.ReadDigitalOutput(mLines[0], ref rOutputNo[0], ref rEnable[0], ref rInverted[0], ref rMode[0]) ||
                !this.ReadDigitalOutput(mLines[1], ref rOutputNo[1], ref rEnable[1], ref rInverted[1], ref rMode[1]))
                return false;

            // Same 1-based to 0-based remapping as for the limit switches: the two lines must name
            // outputs 1 and 2 in either order, and the mapping is its own inverse.
            rOutputNo[0] -= 1;
            rOutputNo[1] -= 1;

            if (rOutputNo[0] < 0 || rOutputNo[0] > 1 || rOutputNo[1] < 0 || rOutputNo[1] > 1 || rOutputNo[0] == rOutputNo[1])
                return false;

            _mapAnswers[Identifier.DigitalOutputEnable0] = rEnable[rOutputNo[0]].ToString();
            _mapAnswers[Identifier.DigitalOutputInverted0] = rInverted[rOutputNo[0]].ToString();
            _mapAnswers[Identifier.DigitalOutputMode0] = rMode[rOutputNo[0]].ToString();

            _mapAnswers[Identifier.DigitalOutputEnable1] = rEnable[rOutputNo[1]].ToString();
            _mapAnswers[Identifier.DigitalOutputInverted1] = rInverted[rOutputNo[1]].ToString();
            _mapAnswers[Identifier.DigitalOutputMode1] = rMode[rOutputNo[1]].ToString();
            this._success = "ok";
            return true;

        }

        /// <summary>
        /// Needs exactly four integer fields. Because ToInt writes its out argument, fields read
        /// before a failing one may already be written into the ref arguments.
        /// </summary>
        private bool ReadDigitalOutput(string line, ref int p_OutputNo, ref int p_Enable, ref int p_Inverted, ref int p_Mode)
        {
            string[] mRead = line.Split(',');
            if (mRead.Length != 4)
                return false;
            return Transmute.ToInt(mRead[0], out p_OutputNo) &&
                    Transmute.ToInt(mRead[1], out p_Enable) &&
                    Transmute.ToInt(mRead[2], out p_Inverted) &&
                    Transmute.ToInt(mRead[3], out p_Mode);
        }
    }

    /// <summary>
    /// Reads or sets the digital input configuration as "enable,inverted,mode". The reply must give
    /// three integers, each stored under its own identifier.
    /// </summary>
    public class MsgDigitalInput : TcpIpMessage
    {
        private static string _thisMeldevo = Commands.COMMAND_DIGITAL_INPUT;
        public MsgDigitalInput()
        {
            _meldevo = _thisMeldevo;
            _set = false;
        }
        public MsgDigitalInput(string p_enable, string p_inverted, string p_mode)
        {
            _meldevo = _thisMeldevo;
            _set = true;
            Value = p_enable + "," + p_inverted + "," + p_mode;
        }
        protected override bool CheckReturnedValue(string retval)
        {
            string[] mRead = retval.Split(',');
            if(mRead.Length != 3)
                return false;
            // All three conversions run before the combined test, so partial results stay stored
            // when false is returned.
            bool mbRead0 = SetReturnedInt(mRead[0], Identifier.DigitalInputEnable);
            bool mbRead1 = SetReturnedInt(mRead[1], Identifier.DigitalInputInverted);
            bool mbRead2 = SetReturnedInt(mRead[2], Identifier.DigitalInputMode);
            if (mbRead0 && mbRead1 && mbRead2)
                return true;
            return false;
        }
    }



    /// <summary>
    /// Getter whose reply is two integers, one per limit switch, stored as First and Second.
    /// </summary>
    public class MsgChannelGetLimitSwitch : TcpIpMessage
    {
        private static string _thisMeldevo = Commands.COMMAND_CH_GET_LIMIT_SWITCH;
        public MsgChannelGetLimitSwitch()
        {
            _meldevo = _thisMeldevo;
            _set = false;
        }
        protected override bool CheckReturnedValue(string retval)
        {
            string[] mRead = retval.Split(',');
            if(mRead.Length != 2)
                return false;
            bool mbRead0 = SetReturnedInt(mRead[0], Identifier.ChannelGetLimitSwitchFirst);
            bool mbRead1 = SetReturnedInt(mRead[1], Identifier.ChannelGetLimitSwitchSecond);
            if (mbRead0 && mbRead1)
                return true;
            return false;
        }
    }


    /// <summary>
    /// Reads all manufacturer data at once. The info passed to the second constructor is kept in
    /// _demandedInfo, but AnalyseAnswer stores all five entries whatever it holds.
    /// </summary>
    public class MsgManufacturerData : TcpIpMessage
    {
        public enum eDemandedInfo { manufacturer = 0,
                                    device_type = 1, 
                                    firmware_revision = 2, 
                                    hardware_revision = 3,
                                    serial_number = 4        }

        private eDemandedInfo _demandedInfo;
        public MsgManufacturerData()
        {
            _meldevo = Commands.COMMAND_MANUFACTURER_DATA;
            _set = false;
        }
        public MsgManufacturerData(eDemandedInfo info)
        {
            _meldevo = Commands.COMMAND_MANUFACTURER_DATA;
            _set = false;
            _demandedInfo = info;
        }
        protected override bool AnalyseAnswer(string answer)
        {
            _success = "notok";
            // The reply must be exactly six newline-separated lines: a status line followed by
            // five "name=value" lines in a fixed order, which are trimmed and lowercased below.
            string[] mReturnValues = answer.Split('\n');
            if (mReturnValues.Length != 6)
                return false;
            int i;
            string[] mLines = new string[mReturnValues.Length];
            for (i = 0; i < mReturnValues.Length; i++)
            {
                mLines[i] = mReturnValues[i].TrimStart(_charsToTrim).TrimEnd(_charsToTrim).ToLower();
            }

            // Uses the local one-argument overload, which checks the status line against _meldevo
            // instead of returning a payload.
            if(!CommandWasSuccessfull(mLines[0]))
                return false;

            // The && chain stops at the first line without '=', but entries stored before it
            // remain in _mapAnswers.
            if (!(this.SetEntry(mLines[1], Identifier.Manufacturer) &&
                this.SetEntry(mLines[2], Identifier.DeviceType) && 
                this.SetEntry(mLines[3], Identifier.FirmwareRevision) && 
                this.SetEntry(mLines[4], Identifier.HardwareRevision) && 
                this.SetEntry(mLines[5], Identifier.SerialNumber)))
                return false;

            this._success = "ok";
            return true;
        }
        /// <summary>
        /// Stores the text after the first '='. "serial_number=AB12" gives "ab12", and "name="
        /// gives an empty string. A line without '=' returns false.
        /// </summary>
        private bool SetEntry(string p_commandToTest, Identifier identifier)
        {
            int mPos = p_commandToTest.IndexOf('=');
            if (mPos == -1)
                return false;
            _mapAnswers[identifier] = p_commandToTest.Substring(mPos + 1, p_commandToTest.Length - mPos - 1).ToLower();
            return true;
        }
        private bool CommandWasSuccessfull(string p_commandToTest)
        {
            int mPos = p_commandToTest.IndexOf(',');
            if (mPos == -1)
                return false;
            string mStatus = p_commandToTest.Substring(0, mPos).ToLower();

            // The status must be "ok" and the echoed command must equal _meldevo. Both are compared in
            // lower case, so this holds only if _meldevo is lower case.
            if (mStatus != "ok")
                return false;

            // The whole remainder after the first comma must equal _meldevo, so a status line with
            // any extra field after the command fails.
            string mMeldevo = p_commandToTest.Substring(mPos + 1, p_commandToTest.Length - mPos - 1).ToLower();

            if (mMeldevo != _meldevo)
                return false;
            return true;
        }
    }

    /// <summary>
    /// Reads the list of high-pass values, with _getDefaults set. The reply's braced part is split
    /// on commas, each value is re-formatted, "Off" is placed first, and the entries are joined
    /// with ';'.
    /// </summary>
    public class MsgChannelHPFList : TcpIpMessage
    {
        private static string _thisMeldevo = Commands.COMMAND_CH_HPF;
        public MsgChannelHPFList()
        {
            _meldevo = _thisMeldevo;
            _set = false;
            _getDefaults = true;
        }
        protected override bool CheckReturnedValue(string retval)
        {
            string mList;
            // GetPartBetweenBraces must find the braced list, or false is returned.
            if (!GetPartBetweenBraces(retval, out mList))
                return false;

            string[] mConstVals = mList.Split(',');
            // One slot more than the number of parsed values, because index 0 holds "Off".
            string[] mRetVals = new string[mConstVals.Length + 1];
            mRetVals[0] = "Off";
            float mVal;
            for (int i = 0; i < mConstVals.Length; i++)
            {
                // A single unparsable entry rejects the whole list, and nothing is stored.
                if (!Transmute.StringToFloat(mConstVals[i], out mVal, false))
                    return false;
                mRetVals[i + 1] = Transmute.FloatToString(mVal, false);
            }
            _mapAnswers[Identifier.ChannelHPFList] = (string.Join(";", mRetVals));
            return true;
        }
    }
	
	 /// <summary>
	 /// Builds the selectable low-pass values from the minimum and maximum of the reply's braced
	 /// list, plus an optional extra value given after the list. The result is stored joined with
	 /// ';'.
	 /// </summary>
	 public class MsgChannelLPFList : TcpIpMessage
    {
        private static string _thisMeldevo = Commands.COMMAND_CH_LPF;
        public MsgChannelLPFList()
        {
            _meldevo = _thisMeldevo;
            _set = false;
            _getDefaults = true;
        }
        protected override bool CheckReturnedValue(string retval)
        {
            //100,200,300,500,1e3,2e3,3e3,5e3,10e3,15e3,20e3,...
            string mList;
            if (!GetPartBetweenBraces(retval, out mList))
                return false;
            bool bFound = false;
            float mValue = 0;
            string mReturnStringForValue = String.Empty;
            // Finds the list inside the full reply to locate any text that follows it.
            int initialSearchPos = retval.IndexOf(mList);
            // Text after the list is examined only when the list does not end the reply.
            if (initialSearchPos + mList.Length < retval.Length)
            {
                string mPreviousReturnString = retval.Substring(initialSearchPos + mList.Length); //,dummy=(8e6)
                // If the trailing text has no comma, the index is -1, the length test still
                // passes, and the whole trailing text is searched for the '=' value.
                int auftrennIndex = mPreviousReturnString.IndexOf(',');
                if (mPreviousReturnString.Length > (auftrennIndex + 1))
                {
                    string mInterestingPart = mPreviousReturnString.Substring(auftrennIndex + 1); //dummy=(8e6)
                    string mDummyReturnValue = String.Empty;
                    // When the value after '=' parses as a float, it is re-formatted and appended
                    // at the end of the list instead of the last step.
                    if (GetStringAfterEqual(mInterestingPart, out mDummyReturnValue) && 
                        Transmute.StringToFloat(mDummyReturnValue, out mValue, false))
                    {
                        mReturnStringForValue = Transmute.FloatToString(mValue, false);
                        bFound = true; 
                    }
                }
            }

            string mMin;
            string mMax;
            // GetMinMax must return the bounds from the list, or false is returned.
            if (!GetMinMax(mList, out mMin, out mMax))
                    return false; 
            List<string> mLPFList = new List<string>();
            mLPFList.Add(mMin);
            float mValMin;
            // Whether min and max parse is not checked here.
            Transmute.StringToFloat(mMin, out mValMin, false);
            float mValMax;
            Transmute.StringToFloat(mMax, out mValMax, false);
            
            // Starts from the power of ten reached by truncating log10(min) toward zero. Min 100
            // gives 10^2 = 100, and any min between 1 and 10 gives 1. Because the cast truncates
            // toward zero, a min of 0.5 also starts at 1.
            double mDoub = Math.Log10(mValMin);
            mDoub = (int)mDoub; 
            mDoub = Math.Pow(10,mDoub);
            // Adds each higher power of ten while the next one is still below max. With min 100
            // and max 20000, the list becomes 100, 1000, 10000, and mDoub ends at 10000.
            while (mDoub * 10 < mValMax)
            {
                mDoub = mDoub * 10;
                mLPFList.Add(Transmute.FloatToString((float)mDoub, false));
            }
            //Handle Max plus 1.
            double mValMaxPlus = mDoub;
            // From the last power of ten, steps are added in that size. Continuing the example,
            // the extra-value branch adds 20000 and then the extra value. The other branch also
            // adds 30000, because its loop runs while the sum is at most max.
            if (bFound)
            {
                while (mValMaxPlus < mValMax)
                {
                    mValMaxPlus += mDoub;
                    mLPFList.Add(Transmute.FloatToString((float)mValMaxPlus, false));
                }
                mLPFList.Add(mReturnStringForValue);
            }
            else
            {
                while (mValMaxPlus <= mValMax)
                {
                    mValMaxPlus += mDoub;
                    mLPFList.Add(Transmute.FloatToString((float)mValMaxPlus, false));
                }
            }
            // The joined list replaces any earlier ChannelLPFList answer.
            _mapAnswers[Identifier.ChannelLPFList] = (string.Join(";", mLPFList.ToArray()));
            return true;
        }
    }



    /// <summary>
    /// Getter whose reply is "gain,chargeLost,range": a float, a bool and an int. The gain value is
    /// converted by AdjustMessageValue.
    /// </summary>
    public class MsgChannelGain : TcpIpMessage
    {
        public MsgChannelGain()
        {
            _meldevo = Commands.COMMAND_CH_GAIN;
            _adjustMessageVal = true;
            _set = false;
        }
        protected override bool AdjustMessageValue(ref String value, Identifier identifier, bool toSend)
        {
            // Only the gain identifier is rescaled. Charge-lost and range values pass
            // through unchanged, and the method still reports success for them.
            if (identifier == Identifier.ChannelGainActual)
            {
                //adjust message value
                float mVal;
                if (!Transmute.StringToFloat(value, out mVal, ConversionHint.StringIsDevice))
                    return false;
                // For example, a value of 2 becomes 10 / 2e-12 = 5e12. A value of 0 divides by
                // zero in float arithmetic and gives infinity instead of a failure.
                mVal = 10 / (mVal * 1e-12f); //RangeMeaning10pC = 10 / (Gain in pC/V);
                value = Transmute.FloatToString(mVal, ConversionHint.StringIsDevice);
            }
            return true;
        }
        protected override bool CheckReturnedValue(string retval)
        {
            string[] mRead = retval.Split(',');
            if(mRead.Length != 3)
                return false;
            // All three fields are parsed before the combined test, so fields that parse stay
            // stored when false is returned.
            bool mbRead0 = SetReturnedFloat(mRead[0], Identifier.ChannelGainActual);
            bool mbRead1 = SetReturnedBool(mRead[1], Identifier.ChannelGainChargeLost);
            bool mbRead2 = SetReturnedInt(mRead[2], Identifier.ChannelGainRange);
            if (mbRead0 && mbRead1 && mbRead2)
                return true;
            return false;
        }
    }


    /// <summary>
    /// Same three-field reply shape as MsgChannelGain but under the system-gain identifiers, with
    /// no value adjustment.
    /// </summary>
    public class MsgChannelSysGain : TcpIpMessage
    {
        public MsgChannelSysGain()
        {
            _meldevo = Commands.COMMAND_CH_SYS_GAIN;
            _set = false;            
        }
        protected override bool CheckReturnedValue(string retval)
        {
            string[] mRead = retval.Split(',');
            if(mRead.Length != 3)
                return false;
            bool mbRead0 = SetReturnedFloat(mRead[0], Identifier.ChannelSysGainActual);
            bool mbRead1 = SetReturnedBool(mRead[1], Identifier.ChannelSysGainChargeLost);
            bool mbRead2 = SetReturnedInt(mRead[2], Identifier.ChannelSysGainRange);
            if (mbRead0 && mbRead1 && mbRead2)
                return true;
            return false;
        }
    }


    /// <summary>
    /// Getter whose reply is three booleans: reset button, teach button and digital input, in that
    /// order.
    /// </summary>
    public class MsgGetDigitalInput : TcpIpMessage
    {
        public MsgGetDigitalInput()
        {
            _meldevo = Commands.COMMAND_GET_DIGITAL_INPUT;
            _set = false;
        }
        protected override bool CheckReturnedValue(string retval)
        {
            string[] mRead = retval.Split(',');
            if(mRead.Length != 3)
                return false;
            bool mbRead0 = SetReturnedBool(mRead[0], Identifier.DigitalInputResetButton);
            bool mbRead1 = SetReturnedBool(mRead[1], Identifier.DigitalInputEasyTeachButton);
            bool mbRead2 = SetReturnedBool(mRead[2], Identifier.DigitalInput);
            if (mbRead0 && mbRead1 && mbRead2)
                return true;
            return false;
        }
    }

    /// <summary>
    /// Local marker queued after the last query of a read; it does not go to the device.
    /// FormMain switches to Connected when it comes back performed.
    /// </summary>
    public class MsgEndQuery : ThreadedQueue.ThreadObject
    {
    }

    /// <summary>
    /// The status poll. Reply (one line, 10 fields, device format):
    /// "ok,ch_status_extended=value,overload,peakMin,peakMax,limit1,limit2,input,output1Set,output2Set,parameterSet"
    ///   value        float, live value in the engineering unit  -> ChannelValueOutputUnit
    ///   overload     0/1                                        -> ChannelValueOverload
    ///   peakMin/Max  float, peak values in the engineering unit -> ChannelPeakValueUnitMin/Max (and UnitDiff = max - min)
    ///   limit1/2     0/1, threshold 1/2 reached                 -> ChannelGetLimitSwitchFirst/Second
    ///   input        0/1, digital input                         -> DigitalInput
    ///   output1/2Set 0/1, digital outputs 1/2                   -> DigitalOutput0Set/1Set
    ///   parameterSet 1/2, active parameter set                  -> ParPacketSwitch
    /// Example: "ok,ch_status_extended=12.5,0,-2.5,20,1,0,0,1,0,1"
    /// </summary>
    public class MsgChannelExtendedStatus : TcpIpMessage
    {
        public MsgChannelExtendedStatus()
        {
            _meldevo = Commands.COMMAND_CH_STATUS_EXTENDED;
            _set = false;
        }
        /// <summary>
        /// The reply must have all ten fields listed above. The peak fields are parsed into locals
        /// and stored only after every other field has been accepted.
        /// </summary>
        protected override bool CheckReturnedValue(string retval)
        {
            string[] mRead = retval.Split(',');
            if (mRead.Length != 10)
                return false;
            float mUnitMin, mUnitMax;
            // The || chain stops at the first field that fails. Fields already passed to the
            // SetReturned helpers stay stored while false is returned.
            if (!SetReturnedFloat(mRead[0], Identifier.ChannelValueOutputUnit) ||
                !SetReturnedInt(mRead[1], Identifier.ChannelValueOverload) ||
                !Transmute.StringToFloat(mRead[2], out mUnitMin, false) ||
                !Transmute.StringToFloat(mRead[3], out mUnitMax, false) ||
                !SetReturnedInt(mRead[4], Identifier.ChannelGetLimitSwitchFirst) ||
                !SetReturnedInt(mRead[5], Identifier.ChannelGetLimitSwitchSecond) ||
                !SetReturnedBool(mRead[6], Identifier.DigitalInput) ||
                !SetReturnedBool(mRead[7], Identifier.DigitalOutput0Set) ||
                !SetReturnedBool(mRead[8], Identifier.DigitalOutput1Set) ||
                !SetReturnedInt(mRead[9], Identifier.ParPacketSwitch))
                return false;
            _mapAnswers[Identifier.ChannelPeakValueUnitMin] = Transmute.FloatToString(mUnitMin, false);
            _mapAnswers[Identifier.ChannelPeakValueUnitMax] = Transmute.FloatToString(mUnitMax, false);
            // With the example reply, UnitMin -2.5 and UnitMax 20 give UnitDiff 22.5.
            _mapAnswers[Identifier.ChannelPeakValueUnitDiff] = Transmute.FloatToString(mUnitMax - mUnitMin, false);
            return true;
        }
    }

    /// <summary>
    /// Active parameter set: getter "par_packet_switch=?", setter "par_packet_switch 1|2";
    /// reply "ok,par_packet_switch=1|2" (a setter's reply echoes the sent set).
    /// </summary>
    public class MsgParPacketSwitch : TcpIpMessage
    {
        public MsgParPacketSwitch()
        {
            _meldevo = Commands.COMMAND_PAR_PACKET_SWITCH;
            _set = false;
        }
        public MsgParPacketSwitch(string parameterSet)
        {
            _meldevo = Commands.COMMAND_PAR_PACKET_SWITCH;
            _set = true;
            Value = parameterSet;
        }
        protected override bool CheckReturnedValue(string retval)
        {
            // A setter accepts the reply only if it equals the sent text exactly: Value "2" with
            // reply "2" passes, and reply "1" fails. A getter accepts any reply that
            // SetReturnedInt can parse.
            if (_set && retval != Value)
                return false;
            return SetReturnedInt(retval, Identifier.ParPacketSwitch);
        }
    }

    /// <summary>
    /// Sets a software controlled digital output: "set_digital_output output,value"
    /// (output 1|2, value 0|1); reply "ok,set_digital_output=output,value" echoing both.
    /// </summary>
    public class MsgSetDigitalOutput : TcpIpMessage
    {
        /// <summary>
        /// Keeps the output number so the reply can be stored under the matching identifier.
        /// </summary>
        private int _outputNo;
        public MsgSetDigitalOutput(int outputNo, string value)
        {
            _meldevo = Commands.COMMAND_SET_DIGITAL_OUTPUT;
            _canQuery = false;
            _set = true;
            _outputNo = outputNo;
            Value = outputNo + "," + value;
        }
        protected override bool CheckReturnedValue(string retval)
        {
            // The reply must repeat Value character for character, for example "2,1" when output 2
            // is set to 1.
            if (retval != Value)
                return false;
            // The second field is stored under DigitalOutput0Set for output 1, and under
            // DigitalOutput1Set for any other output number.
            return SetReturnedBool(retval.Split(',')[1], _outputNo == 1 ? Identifier.DigitalOutput0Set : Identifier.DigitalOutput1Set);
        }
    }
}
