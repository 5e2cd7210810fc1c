using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Threading;
using MELDEVO.ThreadedQueue;
using MELDEVO.Language;

namespace MELDEVO
{
    /// <summary>
    /// Command words of the text protocol, sent as they are.
    /// </summary>
    public class Commands{
        public static readonly String COMMAND_CH_SELECT = "ch_select";
        public static readonly String COMMAND_ENGINEERING_UNIT = "engineering_unit";
        public static readonly String COMMAND_CH_GAIN = "ch_gain";
        public static readonly String COMMAND_CH_SYS_GAIN = "ch_sys_gain";
        public static readonly String COMMAND_CH_SENSOR_SENSITIVITY = "ch_sensor_sensitivity";
        public static readonly String COMMAND_CH_HPF = "ch_hpf";
        public static readonly String COMMAND_CH_LPF = "ch_lpf";
        public static readonly String COMMAND_CH_OUT_OFFSET = "ch_out_offset";
        public static readonly String COMMAND_CH_VALUE = "ch_value";
        public static readonly String COMMAND_CH_GET_PEAK_VALUES = "ch_get_peak_values";
        public static readonly String COMMAND_CH_ANALOG_OUT_MODE = "ch_analog_out_mode";
        public static readonly String COMMAND_RESET_PEAK_VALUES = "reset_peak_values";
        public static readonly String COMMAND_CH_LIMIT_SWITCH = "ch_limit_switch";
        public static readonly String COMMAND_CH_CLEAR_LIMIT_SWITCH = "ch_clear_limit_switch";
        public static readonly String COMMAND_CH_GET_LIMIT_SWITCH = "ch_get_limit_switch";
        public static readonly String COMMAND_DIGITAL_INPUT = "digital_input";
        public static readonly String COMMAND_SET_DIGITAL_OUTPUT = "set_digital_output";        
        public static readonly String COMMAND_DIGITAL_OUTPUT = "digital_output";
        public static readonly String COMMAND_CH_OVERLOAD_RESERVE = "ch_overload_reserve";
        public static readonly String COMMAND_AUTOSCALE_ALLOW = "autoscale_allow";
        public static readonly String COMMAND_CH_AUTOSCALE = "ch_autoscale";
        public static readonly String COMMAND_RESET = "reset";
        public static readonly String COMMAND_RESET_POLARITY = "reset_polarity";
        public static readonly String COMMAND_MANUFACTURER_DATA = "manufacturer_data";
        public static readonly String COMMAND_DEVICE_NAME = "device_name";
        public static readonly String COMMAND_IP_ADDRESS = "ip_address";
        public static readonly String COMMAND_ETHERNET_ADDRESS = "ethernet_address";
        public static readonly String COMMAND_DATA_STREAM_TARGET = "data_stream_target";
        public static readonly String COMMAND_DATA_STREAM_RATE = "data_stream_rate";
        public static readonly String COMMAND_DATA_STREAM_ENABLED = "data_stream_enabled";
        public static readonly String COMMAND_RESTART = "restart";
        public static readonly String COMMAND_FACTORY_DEFAULT = "factory_default";
        public static readonly String COMMAND_GET_DIGITAL_INPUT = "get_digital_input";
        public static readonly String COMMAND_CH_STATUS_EXTENDED = "ch_status_extended";
        public static readonly String COMMAND_PAR_PACKET_SWITCH = "par_packet_switch";
        public static readonly String COMMAND_SET_RGB_LED = "set_rgb_led";
    }

    /// <summary>
    /// One request/response exchange with the device over a shared NetworkStream, run by the
    /// threaded queue.
    /// </summary>
    public abstract class TcpIpMessage : ThreadObject
    {
        #region Events

        public delegate void MessagePerformedEventHandler(TcpIpMessage msg);
        public event MessagePerformedEventHandler EventMessagePerformed;

        #endregion

        #region Variables

        /// <summary>
        /// Flag indicating if the command requests defaults
        /// </summary>
        protected bool _getDefaults = false;

        protected bool _adjustMessageVal = false;
        




        /// <summary>
        /// Form (module) specific command.
        /// </summary>
        protected String _meldevo = "";        

        /// <summary>
        /// Flag indication success of the completed command.
        /// Filled after completion of the command.
        /// </summary>
        protected String _success = "";

        /// <summary>
        /// Value sent with the command.
        /// </summary>
        private String _value = "";



        /// <summary>
        /// a bool flag indicating if the command was a setter or a getter.
        /// true: a setter command.
        /// false: a getter command, that will query the new value from the device automatically,
        ///     that is, the command returning the value.
        /// </summary>
        protected bool _set = true;

       


        protected static readonly char[] _charsToTrim = new char[] { '\n', '\r' };

        #endregion

        #region NetworkStream property

        protected NetworkStream _inOut;

        public NetworkStream NetworkStream
        {
            set { _inOut = value; }
        }

        #endregion
       
        #region Constructors

        public TcpIpMessage()
        {
        }

        #endregion

        #region Properties

        public bool Set
        {
            get { return _set; }
        }

        protected bool _canQuery = true;

        /// <summary>
        /// Parsed reply values keyed by item; this is cleared on every SetMessage.
        /// </summary>
        public Dictionary<Identifier, String> _mapAnswers = new Dictionary<Identifier, string>();

      

        public override bool Performed(ThreadQueue threadedQueue)
        {
            if (EventMessagePerformed != null)
            {
                EventMessagePerformed(this);
                return true;
            }
            return false;
        }

        /// <summary>
        /// A setter sends "meldevo value" or just "meldevo"; a getter sends "meldevo=?", or "meldevo?" when
        /// defaults are requested. Every line ends in CRLF.
        /// </summary>
        private String Message
        {
            get
            {
                if (_set)
                {
                    return (_value != "") ? _meldevo + " " + _value + "\r\n" : _meldevo + "\r\n";                    
                }
                else
                {
                    return (_getDefaults) ? _meldevo + "?\r\n" : _meldevo + "=?\r\n";
                }
            }
        }

        public bool Success
        {
            get { return (_success == "ok"); }
        }

        protected String Value
        {
            get { return _value; }
            set { _value = value; }
        }

        #endregion

        protected virtual bool AdjustMessageValue(ref String val, Identifier identifier, bool toSend)
        {
            return true;
        }

      

        /// <summary>
        /// An empty msg turns the message into a getter. Messages that cannot be queried keep their
        /// preset value, and false is returned.
        /// </summary>
        public virtual bool SetMessage(String msg, Identifier identifier)
        {
            _set = (msg != "");
            if (_canQuery)
            {
                // Clear Map
                _mapAnswers.Clear();
                // Adjust message
                if (_adjustMessageVal && !AdjustMessageValue(ref msg, identifier, true))
                { return false; }
                // Set value in message                
                Value = msg;
            }
            return _canQuery;
        }

        /// <summary>
        /// Check whether we need to query this message.
        /// Setting the _set with query, will write the message into the device.
        /// We need to resynchronize by sending "chXX_yy?".
        /// </summary>
        public bool CanQuery
        {
            // Reading this property has a side effect: it turns a queryable message into a getter
            // so that it rereads the value after a write.
            get
            {
                if (_canQuery) { _set = false; }
                return _canQuery;
            }
        }

        public override bool Perform(ThreadQueue threadedQueue)
        {
            String answer = "";
            if (SendReceive(ref answer))
            {
                AnalyseAnswer(answer);
                return true;
            }
            return false;
        }

        private bool SendReceive(ref String answer)
        {
            answer = "";

            // Waits up to 5 s for the first bytes, then reads only what is available, so a reply
            // split across packets may be cut short.
            if (_inOut.CanWrite)
            {
                try
                {
                    // Send
                    // Log 
                    TcpIp.Inst.CommunicationMessage(true, Message);

                    Byte[] outputBytes = System.Text.Encoding.ASCII.GetBytes(Message);
                    _inOut.Write(outputBytes, 0, outputBytes.Length);

                    DateTime timeOut = DateTime.Now.AddMilliseconds(5000);
                    while (_inOut.DataAvailable == false)
                    {
                        if (DateTime.Now > timeOut)
                        {
                            MsgBox.Show("Communication breakdown");
                            return false;
                        }
                        // Wait on the ClientSocket for dataavilable.
                        Thread.Sleep(10);
                    }

                    // Receive
                    String response = "";
                    while (_inOut.DataAvailable)
                    {
                        Byte[] inputBytes = new Byte[2048];
                        Int32 iBytes = _inOut.Read(inputBytes, 0, inputBytes.Length);
                        String realText = System.Text.Encoding.ASCII.GetString(inputBytes, 0, iBytes);
                        response += realText;

                    }
                    // Only CR and LF are stripped, so spaces are kept for parsing.
                    answer = response.TrimStart(_charsToTrim).TrimEnd(_charsToTrim);

                    // Log
                    TcpIp.Inst.CommunicationMessage(false, answer);

                    return true;
                }
                catch (Exception) { return false; }
            }
            else { return false; }
        }

        #region Protected methods

        /// <summary>
        /// The standard part of all AbstractCommand implementations.
        /// Splits the command into three parts:
        /// parameter 1 is either an ok or a notok, depending on whether the command was successfull or not.
        /// parameter 2 is the actual command (a repetition).
        /// parameter 3 is the value of the command as returned by the module. For replies to setter commands this is the input value (echo).
        /// 
        /// After this method has been called all _meldevo related commands should still be using the original values as they were set in the form.
        /// </summary>
        /// <param name="answer">A command from the module.</param>
        protected virtual bool AnalyseAnswer(String answer)
        {
            // Findout key/value
            int delimKeyVal = answer.IndexOf(',');
            if (delimKeyVal == -1) { return false; }

            _success = answer.Substring(0, delimKeyVal).ToLower();


            if (_success != "ok") { return false; }

            // Findout value            
            int delimValStart = -1;
            if (_getDefaults)
            {
                //ch_overload_reserve=1,smr;smr=200%;mr=100%;100%
                delimValStart = answer.IndexOf(' ');
            }
            else
            {
                //ch_overload_reserve=1,smr
                delimValStart = answer.IndexOf('=');
            }
            if (delimValStart == -1) { return true; }

            String key = answer.Substring(delimKeyVal + 1, delimValStart - delimKeyVal - 1).ToLower();
            // A reply to a different command is marked notok, so a stale reply is not taken as
            // this message's answer.
            if (key != _meldevo) { _success = "notok"; return false; }

            String val = answer.Substring(delimValStart + 1, answer.Length - delimValStart - 1);

            if (!CheckReturnedValue(val))
            {
                _success = "notok"; return false;
            }

            return true;
        }

        /// <summary>
        /// Returns what is inside the parenthesis of an answer
        /// ("..(XXX).."), so XXX = "smr;smr".
        /// </summary>
        /// <param name="p_command">the command to test for.</param>
        /// <returns>true, if both braces were found.
        /// p_inside is then set to the text between them.</returns>
        protected bool GetPartBetweenBraces(String p_command, out String p_inside)
        {
            p_inside = "";

            int openBracePos = p_command.IndexOf('(');
            int closeBracePos = p_command.IndexOf(')');

            if (openBracePos == -1 || closeBracePos == -1 || closeBracePos < openBracePos) { return false; }

            // smr;smr
            p_inside = p_command.Substring(openBracePos + 1, closeBracePos - openBracePos - 1).ToLower();
            return true;
        }

        /// <summary>
        /// Expects exactly "min=a,max=b" and normalises both numbers to invariant float strings.
        /// </summary>
        protected bool GetMinMax(String p_command, out String p_min, out String p_max)
        {
            p_min = "";
            p_max = "";

            // min=0.00011442,max=114.4200
            String[] split = p_command.Split(new char[] { ',' });
            if (split.Length != 2) { return false; }
            String[] splitted = new String[2];

            for (int i = 0; i < 2; i++)
            {
                // 0.00011442
                String afterEqual;
                if (!GetStringAfterEqual(split[i], out afterEqual)) { return false; }
                splitted[i] = afterEqual;
            }

            // Convert to us format
            float min;
            float max;

            if (!Transmute.StringToFloat(splitted[0], out min, false)) { return false; }
            if (!Transmute.StringToFloat(splitted[1], out max, false)) { return false; }

            p_min = Transmute.FloatToString(min, false);
            p_max = Transmute.FloatToString(max, false);

            return true;
        }

        protected bool GetStringAfterEqual(String input, out String afterEqual)
        {
            // unit=percent
            afterEqual = String.Empty;
            int delimValStart = input.IndexOf('=');
            if (delimValStart == -1) { return false; }

            afterEqual = input.Substring(delimValStart + 1, input.Length - delimValStart - 1);
            return true;
        }

        /// <summary>
        /// Checks whether the command passed is the command.
        /// If so, splits up the command into external word (_success), and command (_parameter).
        /// The value of the command is the part after the '=' sign.
        /// </summary>
        /// <param name="p_commandToTest">the command to test for.</param>
        /// <returns>true, if the p_commandToTest test is fine.
        /// p_tail is then set to the value of the command.</returns>

        protected bool CommandWasSuccessfull(String p_commandToTest, out String p_tail)
        {
            p_tail = "";

            int commaPos = p_commandToTest.IndexOf(',');
            if (commaPos == -1) { return false; }

            // ok
            String toTestSuccesPart = p_commandToTest.Substring(0, commaPos).ToLower();
            // command:111.1,
            if (toTestSuccesPart != "ok") { return false; }

            int equalPos = p_commandToTest.IndexOf('=');
            if (equalPos == -1) { return false; }

            // command
            String toTestCommandPart = p_commandToTest.Substring(commaPos + 1, equalPos - commaPos - 1).ToLower();
            if (toTestCommandPart != _meldevo) { return false; }

            // 111.1
            p_tail = p_commandToTest.Substring(equalPos + 1, p_commandToTest.Length - equalPos - 1);

            return true;
        }

        #endregion

        #region private methods

        private Byte[] StrToByteArray(String str)
        {
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            return encoding.GetBytes(str);
        }

        private String ByteArrayToStr(Byte[] buffer)
        {
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            return encoding.GetString(buffer);
        }

        /// <summary>
        /// By default a reply counts as valid only if it echoes the sent value exactly.
        /// </summary>
        protected virtual bool CheckReturnedValue(String retval)
        {
            return ((retval == _value));
        }


        /// <summary>
        /// Unlike String.Split, this accepts a separator of several characters and keeps empty
        /// fields, including a trailing one.
        /// </summary>
        protected String[] Split(String total, String seperator)
        {
            String newString = "";
            List<String> list = new List<string>();
            int oldPos = 0;
            int newPos = 0;


            while (true)
            {
                newPos = total.IndexOf(seperator, oldPos); // Fundstelle Komma
                if (newPos == -1)
                {
                    newString = total.Substring(oldPos);
                    list.Add(newString);
                    break;
                }

                newString = total.Substring(oldPos, newPos - oldPos);
                list.Add(newString);
                oldPos = newPos + seperator.Length;
            }
            return list.ToArray();

        }

        #endregion

        protected bool SetReturnedBool(String retval, Identifier identifier)
        {
            if (_adjustMessageVal)
            { AdjustMessageValue(ref retval, identifier, false); }

            Int32 intValue;
            if (!Transmute.ToInt(retval, out intValue))
            { return false; }


            _mapAnswers[identifier] = intValue.ToString();
            return true;
        }

        protected bool SetReturnedInt(String retval, Identifier identifier)
        {
            if (_adjustMessageVal)
            { AdjustMessageValue(ref retval, identifier, false); }


            Int32 intValue;
            if (!Transmute.ToInt(retval, out intValue))
            { return false; }


            _mapAnswers[identifier] = intValue.ToString();
            return true;
        }

        /// <summary>
        /// The unit is stripped before the value is adjusted; the float text is stored as it is,
        /// without parsing.
        /// </summary>
        protected bool SetReturnedFloat(String retval, Identifier identifier)
        {
            if (!Transmute.StripUnitOfFloat(ref retval)) { return false; }
            if (_adjustMessageVal)
            {
                AdjustMessageValue(ref retval, identifier, false);
            }
            
                _mapAnswers[identifier] = retval;
            
          
            return true;
        }

    }

    public class MsgChannelClearLimitSwitch : TcpIpMessage
    {
        public MsgChannelClearLimitSwitch(Int32 p_switchNo)
            : base()
        {
            _meldevo = Commands.COMMAND_CH_CLEAR_LIMIT_SWITCH;
            _canQuery = false;
            _set = true;
            Value = p_switchNo.ToString();
        }


        /// <summary>
        /// The device numbers switches from 1, so the echoed number is decremented to the 0-based
        /// switch index. Example: "2" gives 1.
        /// </summary>
        protected override bool CheckReturnedValue(String p_ReturnedValue)
        {
            Boolean retval = (p_ReturnedValue == Value);
            if (retval){
                Int32 switchNo;

                Transmute.ToInt(p_ReturnedValue,out switchNo);
                switchNo--;

                _mapAnswers[Identifier.ChannelLimitSwitchCleared] = switchNo.ToString();
            }
            return retval;
        }
       
    }

    public class MsgDoAutoScale : TcpIpMessage
    {

        /// <summary>
        /// The numeric values are sent as they are, so they must match the device's mode codes.
        /// </summary>
        public enum AutoScaleMode { Abort = 0, Start = 1, SetToSmallRange = 2, SetToMiddleRange = 3, SetToHighRange = 4, End = 5 };
        
        public MsgDoAutoScale()
            : base()
        {
            _meldevo = Commands.COMMAND_CH_AUTOSCALE;
            _canQuery = false;
            _set = false;
           
        }

        

        public MsgDoAutoScale(AutoScaleMode  mode): base()
        {
            _meldevo = Commands.COMMAND_CH_AUTOSCALE;
            // Command
            _canQuery = false;
            _set = true;
            Value = ((Int32)mode).ToString();
        }

        /// <summary>
        /// Any reply value is accepted and stored as the result.
        /// </summary>
        protected override bool CheckReturnedValue(String retval)
        {
            _mapAnswers[Identifier.AutoScaleResult] = retval;
            return true;
        }
    }
    public class MsgRestart : TcpIpMessage
    {
        public MsgRestart()
            : base()
        {
            _meldevo = Commands.COMMAND_RESTART;
            _set = true;
            _canQuery = false;
        }
    }
}
