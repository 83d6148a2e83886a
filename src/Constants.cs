/*
 * Gathers the register map, sensor type strings and display text that the transport and reading
 * models share. Sensor data starts at 0x100, a shared control block sits at 0x117 to 0x11B, system
 * memory starts at 0x200, and gateway registers sit near 0x7D82. The MEMS, mux, thermistor and
 * vibrating-wire maps all use address 0x100, so the sensor type of the addressed unit decides
 * which map applies, not the address alone.
 */
using System;

namespace TransportReadWrite
{
    public class Constants
    {
        public Constants()
        {
        }

        /// <summary>
        /// Each array holds four bytes and is static readonly, so the reference is fixed but any
        /// caller can still change its elements.
        /// </summary>
        public static readonly byte[] MEMS_PASSWORD = new byte[] { 0x00, 0x00, 0x00, 0x00 };
        public static readonly byte[] LC4_PASSWORD = new byte[] { 0x00, 0x00, 0x00, 0x00 };

        // constant modbus register addresses. All of these are holding registers
        public const ushort MEMS_A_AXIS = 0x100;    //A-axis sensor reading
        /// <summary>
        /// Each MEMS value sits two registers after the one before it, starting with A at 0x100.
        /// Reading from MEMS_A_AXIS in the field order MemsReading lists therefore yields A, B, C
        /// and temperature as consecutive register pairs.
        /// </summary>
        public const ushort MEMS_B_AXIS = 0x102;    //B-axis sensor reading
        public const ushort MEMS_C_AXIS = 0x104;    //C-axis sensor reading
        public const ushort MEMS_TEMP = 0x106;  //Temperature sensor reading (deg. C) before pond calibration
        /// <summary>
        /// Trigger delay has a different address in each sensor map: 0x145 here and 0x10E for the
        /// thermistor.
        /// </summary>
        public const ushort MEMS_TRIG_DLY = 0x145;  // Time delay on trigger (sec);

        /// <summary>
        /// Shares 0x100 with the first data register of every sensor map.
        /// </summary>
        public const ushort MUX_SLOT = 0x100;

        /// <summary>
        /// Thermistor registers step by one from 0x100 to 0x102, unlike the two-register steps in
        /// the MEMS map.
        /// </summary>
        public const ushort THERM_ADC = 0x100;  //Thermistor ADC reading;
        public const ushort THERM_IC_TEMP = 0x101;  //Internal IC Temperature-sensor reading (deg. C);
        public const ushort THERM_RESISTANCE = 0x102;   // Thermistor resistance (Ohms);
        public const ushort THERM_TRIG_DLY = 0x10E; // Time delay on trigger (sec);

        /// <summary>
        /// The Steinhart-Hart coefficients that VibWireReading passes to SensorParameters.
        /// </summary>
        public const double COEF_A = 1.4051E-3;
        public const double COEF_B = 0.0002369;
        public const double COEF_C = 1.019E-7;

        /// <summary>
        /// Indexed as a bit mask with A = 1, B = 2 and C = 4: index 5 is 1 + 4, which gives A &amp;
        /// C, and index 7 sets all three. The empty string at index 8 lies past the largest mask.
        /// </summary>
        public static string[] INVERSIONS = { "None", "A only", "B only", "A & B", "C only", "A & C", "B & C", "A, B & C", "" };
        /// <summary>
        /// Six named axis arrangements fill indexes 0 to 5, and an empty string follows at index 6.
        /// </summary>
        public static string[] TRANSPOSITIONS = { "None", "A & B", "A & C", "B & C", "Roll ABC", "Roll ACB", "" };

        public const uint VW_NON_BETA = 0x550ACC5B;
        /// <summary>
        /// Frequency and the second vibrating-wire value sit two registers apart, matching the two
        /// floats VibWireReading decodes in that order.
        /// </summary>
        public const ushort VW_FREQUENCY = 0x100;
        public const ushort VW_RESISTANCE = 0x102;

        // shared addresses by both 6150 and 3810
        public const ushort ERR_CODE = 0x117; // error code
        /// <summary>
        /// The shared block runs from ERR_CODE at 0x117 to PACKET at 0x11B. PSWD_ADDR to PACKET
        /// spans two registers, the same size as the four-byte arrays above.
        /// </summary>
        public const ushort TRIGGER = 0x118; // trigger a measurement or a run command
        public const ushort PSWD_ADDR = 0x119;   // unlocks GUI access to system mem (first 32 addrs)
        public const ushort PACKET = 0x11B;    // packet number (resets ea successful operation)

        // system mem address (accessible after unlocking with PSWD_ADDR)
        public const ushort DROP_ADDR = 0x200;
        public const ushort SENSOR_TYPE = 0x201;    //holding address, constant value (6151 = 6150+0.1)
        /// <summary>
        /// SERIAL_NUM to FIRM_VER spans two registers; firmware and hardware versions then take one
        /// register each.
        /// </summary>
        public const ushort SERIAL_NUM = 0x209;   // 5-char string
        public const ushort FIRM_VER = 0x20B;   // (x.yy);
        public const ushort HDWR_VER = 0x20C;   // (x.yy);

        /// <summary>
        /// Offsets and gage factors step by two registers, one pair per axis. They run without gaps
        /// from 0x20D to 0x218, just before ORIENTATION.
        /// </summary>
        public const ushort A_AXIS_OFFSET = 0x20D;
        public const ushort B_AXIS_OFFSET = 0x20F;
        public const ushort C_AXIS_OFFSET = 0x211;
        public const ushort A_AXIS_GAGE_FCTR = 0x213;
        public const ushort B_AXIS_GAGE_FCTR = 0x215;
        public const ushort C_AXIS_GAGE_FCTR = 0x217;

        public const ushort ORIENTATION = 0x219;    // current axis inversion/transposition

        // LC4 base gateway specific addresses for LC4 and Wireless Fxx
        public const ushort LC4_DROP_ADDR = 0x7D82;
        /// <summary>
        /// The gateway map starts far above every sensor register, so the two never overlap.
        /// LC4_SERIAL_NUM spans four registers up to LC4_PSWD_ADDR.
        /// </summary>
        public const ushort LC4_HDWR_VER = 0x7D83;
        public const ushort LC4_FIRM_VER = 0x7D84;
        public const ushort LC4_SERIAL_NUM = 0x7D85;    // 12-char string in LC4
        public const ushort LC4_PSWD_ADDR = 0x7D89; // **security pwd instead of sys mem**
        public const ushort LC4_ID = 0x7DAA;

        //sensor type strings, used to identify sensor at comm establish. Not for field use.
        public const string STR_MEMS_TYPE = "6150E";
        public const string STR_MEMS_TYPE2 = "6151E";
        public const string STR_VW_TYPE = "8020-30";
        public const string STR_THERM_TYPE = "3810A";
        public const string STR_TEMP_SNSR_TYPE = "3810B";

        // misc strings for constructing string output
        public const string STR_YearDayhours_min_sec = "Year{0}Day{0}hours{0}min{0}sec{0}";
        /// <summary>
        /// {0} stands for the delimiter in both templates. string.Format with a comma turns
        /// STR_YearDayhours_min_sec into Year,Day,hours,min,sec, and turns this template into five
        /// commas.
        /// </summary>
        public const string STR_5_delims = "{0}{0}{0}{0}{0}";
        public const string STR_VW_Rdgs = "VW Rdgs";
        public const string STR_Temp_Rdgs = "Temp Rdgs";
        public const string STR_degF = "(deg. F)";
        public const string STR_degC = "(deg. C)";
        public const string STR_RawRdgs = "Raw Rdgs";
        public const string STR_ArrayNum = "Array#";
        public const string STR_ParenDgs = "(dgs)";

        //tooltips fror buttons on FindPage
        public const string STR_FindSensors = "Find Sensors";
        /// <summary>
        /// Captions and tooltip text for the two search and disconnect buttons.
        /// </summary>
        public const string STR_Disconnect = "Disconnect";
        public const string STR_FindSensor_TT = "App will display the first Modbus address that responds to its query";
        public const string STR_Disconnect_TT = "Click to disconnect from current addressable string";

        /// <summary>
        /// HTML for the privacy policy page, built as one constant from lines that each end in CR
        /// LF. The stored text therefore keeps the line breaks of the source.
        /// </summary>
        public const string STR_GK_PrivacyPolicyBody = "" +
            "<html><body>\r\n" +
            "<p><h2>CALTETIX, LLC Privacy Policy</large></h2><br>\r\n" +
            "\r\n" +
            "<p>\r\n" +
            "CALTETIX, LLC is committed to protecting your online privacy and to providing you with a useful Web experience.\r\n" +
            "The use of the CALTETIX website, email newsletters, Software Update Notifications and CALTETIX Apps(services) are subject \r\n" +
            "to your compliance with the terms and privacy policy below. In addition, your use of the CALTETIX website and services \r\n" +
            "constitutes your express agreement to said terms and privacy policy. If you do not agree with the terms and privacy \r\n" +
            "policy, you may not access or use the CALTETIX website or services.\r\n" +
            "</p>\r\n" +
            "\r\n" +
            "<p>\r\n" +
            "<u>CALTETIX News</u><br>\r\n" +
            "With your signup and approval, we will periodically send email newsletters containing information about new products, \r\n" +
            "events, software and/or items of interest. If you do not wish to receive our e-mail newsletter, please unsubscribe. By \r\n" +
            "subscribing to CALTETIX News, you give CALTETIX, LLC permission to collect information about the pages served to \r\n" +
            "you as an anonymous user for the purpose of calculating aggregate site statistics. By subscribing to CALTETIX News, you \r\n" +
            "authorize CALTETIX to use the information you provide to personalize the information we deliver to you and to use your \r\n" +
            "demographic information when calculating aggregate customer data. We will not release your e-mail address to any third \r\n" +
            "party without your prior approval.\r\n" +
            "</p>\r\n" +
            "\r\n" +
            "<p>\r\n" +
            "<u>Software Update Notifications</u><br>\r\n" +
            "With your signup and approval, we will periodically send software update notifications containing information about new\r\n" +
            "software, software updates and/or items of interest.If you do not wish to receive our software update notifications, \r\n" +
            "please unsubscribe. By subscribing to Software Update Notifications, you give CALTETIX, LLC permission to collect\r\n" +
            "information about the pages served to you as an anonymous user for the purpose of calculating aggregate site statistics.\r\n" +
            "By subscribing to Software Update Notifications, you authorize CALTETIX to use the information you provide to personalize \r\n" +
            "the information we deliver to you and to use your demographic information when calculating aggregate customer data. We \r\n" +
            "will not release your e-mail address to any third party without your prior approval.\r\n" +
            "</p>\r\n" +
            "\r\n" +
            "<p>\r\n" +
            "<u>CALTETIX Apps</u><br>\r\n" +
            "The CALTETIX ASR|aos app uses one function we’d like you to be aware of:\r\n" +
            "<br>\r\n" +
            "<ol>\r\n" +
            "    <li>An email address can be saved in the opening screen, which is used to send data in raw form to the email recipient.</li>\r\n" +
            "</ol>\r\n" +
            "\r\n" +
            "At no point does CALTETIX mine, filter or save the the email above for later use by CALTETIX. Any email addresses are generated \r\n" +
            "through the user’s actions and are saved for later use only by the user (or the user’s proxy). \r\n" +
            "</p>\r\n" +
            "\r\n" +
            "<p>\r\n" +
            "CALTETIX makes use of cookies, used to collect data, and Google Analytics.To learn more about cookies, please visit All \r\n" +
            "About Cookies.org (http://www.allaboutcookies.org/). To learn more about Google Analytics and how it collects and processes\r\n" +
            "data, please visit Google Privacy & Terms (www.google.com/policies/privacy/partners/). If you do not want Analytics to be\r\n" +
            "used in your browser, please install the Google Analytics browser add-on (https://tools.google.com/dlpage/gaoptout).\r\n" +
            "</p>\r\n" +
            "\r\n" +
            "<p>\r\n" +
            "If you are under the age of 18, you must not provide your name, e-mail address, or any other identifying information \r\n" +
            "without the consent of your parent or guardian, or as otherwise provided for by applicable law.\r\n" +
            "</p>\r\n" +
            "\r\n" +
            "<p>\r\n" +
            "Any changes to our privacy policy will be posted to this application so that you are always aware of what information \r\n" +
            "we collect, how it's used, and under what circumstances it's disclosed.\r\n" +
            "</p>\r\n" +
            "\r\n" +
            "<p>\r\n" +
            "<i>Android is a trademark of Google Inc.</i>\r\n" +
            "</p>\r\n" +
            "</body>\r\n" +
            "</html>";
    }
}
