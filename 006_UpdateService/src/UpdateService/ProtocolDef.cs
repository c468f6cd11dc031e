namespace UpdateService
{
    using System;

    /// <summary>
    /// Type of signal 
    /// </summary>
    public enum T_SIGNAL
    {
        /// <summary>
        /// Communicatin between Send MessageForwardfLSM and receive MessageForwardfLSM 
        /// </summary>
        C_VERSION = 1,

        /// <summary>
        /// General Connections between Headboard and BaseBoard
        /// </summary>
        C_GENERAL = 6,

        /// <summary>
        /// Boot loader Msgs between Headboard and Baseboard
        /// </summary>
        C_BOOT = 7,

        /// <summary>
        /// Power management betwwwen headboard and baseboard
        /// </summary>
        C_POWER = 18,

        /// <summary>
        /// Simple File transfer between headboard and baseboard
        /// </summary>
        C_FILE_TRANSFER = 23
        , 
        /// <summary>
        /// Bus related infos
        /// </summary>
        C_BUS_STAT = 141
    }

    /// <summary>
    /// General Messages in the System
    /// </summary>
    public enum T_GENERAL_TYPES
    {        
        /// <summary>
        /// request info of t_SI_SIGNAL_INFO
        /// </summary>
        M_I2C_REQ_CONNECTED = 10,

        /// <summary>
        /// response info of t_SI_SIGNAL_INFO
        /// </summary>
        M_I2C_RESP_CONNECTED = 11,

        /// <summary>
        /// Reset the baseboard
        /// </summary>
        M_RESET_BASEBOARD = 15,
    }

    /// <summary>
    /// Messages for Boot Loader communication 
    /// </summary>
    public enum T_BOOT_TYPES
    {
        /// <summary>
        /// MSg to prepare Head board boot system
        /// </summary>
        M_HEAD_B_ENTER_BOOT = 1,

        /// <summary>
        /// MSg to prepare BT board boot system
        /// </summary>
        M_IV_B_ENTER_BOOT,

        /// <summary>
        /// MSg to prepare Leg board boot system
        /// </summary>
        M_LEG_B_ENTER_BOOT,

        /// <summary>
        /// MSg to prepare Valve board boot system
        /// </summary>
        M_VALVE_B_ENTER_BOOT,

        /// <summary>
        /// MSg to prepare Base board boot system
        /// </summary>
        M_BASE_B_ENTER_BOOT,

        /// <summary>
        /// MSg to program flash page
        /// </summary>
        M_HEAD_B_PROG_PAGE,

        /// <summary>
        /// MSg to program flash page
        /// </summary>
        M_IV_B_PROG_PAGE,

        /// <summary>
        /// MSg to program flash page
        /// </summary>
        M_LEG_B_PROG_PAGE,

        /// <summary>
        /// MSg to program flash page
        /// </summary>
        M_VALVE_B_PROG_PAGE,

        /// <summary>
        /// MSg to program flash data
        /// </summary>
        M_BASE_B_PROG_DATA,

        /// <summary>
        /// MSg  response for program msg
        /// </summary>
        M_HEAD_B_BOOT_RESP,

        /// <summary>
        /// MSg  response for program msg
        /// </summary>
        M_IV_B_BOOT_RESP,

        /// <summary>
        /// MSg response for program msg
        /// </summary>
        M_LEG_B_BOOT_RESP,

        /// <summary>
        /// MSg response for program msg
        /// </summary>
        M_VALVE_B_BOOT_RESP,

        /// <summary>
        /// MSg request response for program msg
        /// </summary>
        M_BASE_B_BOOT_RESP,

        /// <summary>
        /// MSg to exit boot mode and start normal code
        /// </summary>
        M_HEAD_B_EXIT_BOOT,

        /// <summary>
        /// MSg to exit boot mode and start normal code
        /// </summary>
        M_IV_B_EXIT_BOOT,

        /// <summary>
        /// MSg to exit boot mode and start normal code
        /// </summary>
        M_LEG_B_EXIT_BOOT,

        /// <summary>
        /// MSg to exit boot mode and start normal code
        /// </summary>
        M_VALVE_B_EXIT_BOOT,

        /// <summary>
        /// MSg request to exit boot mode and start normal code
        /// </summary>
        M_BASE_B_EXIT_BOOT,

        /// <summary>
        /// MSg  to erase Head flash
        /// </summary>
        M_HEAD_B_ERASE_FLASH,

        /// <summary>
        /// MSg  to erase BT flash
        /// </summary>
        M_IV_B_ERASE_FLASH,

        /// <summary>
        /// MSg to erase Leg flash
        /// </summary>
        M_LEG_B_ERASE_FLASH,

        /// <summary>
        /// MSg to erase Vave flash
        /// </summary>
        M_VALVE_B_ERASE_FLASH,

        /// <summary>
        /// MSg request to erase Base flash
        /// </summary>
        M_BASE_B_ERASE_FLASH,

        /// <summary>
        /// MSg to get Head boot loader version
        /// </summary>
        M_HEAD_B_GET_BOOT_VER,

        /// <summary>
        /// MSg to get BT boot loader version
        /// </summary>
        M_IV_B_GET_BOOT_VER,

        /// <summary>
        /// MSg to get Leg boot loader version
        /// </summary>
        M_LEG_B_GET_BOOT_VER,

        /// <summary>
        /// MSg to get Valve boot loader version
        /// </summary>
        M_VALVE_B_GET_BOOT_VER,

        /// <summary>
        /// MSg request to get Base boot loader version
        /// </summary>
        M_BASE_B_GET_BOOT_VER,

        /// <summary>
        /// MSg response for boot loader version Data
        /// </summary>
        M_HEAD_B_GET_BOOT_VER_RESP,

        /// <summary>
        /// MSg response for boot loader version Data
        /// </summary>
        M_IV_B_GET_BOOT_VER_RESP,

        /// <summary>
        /// MSg response for boot loader version Data
        /// </summary>
        M_LEG_B_GET_BOOT_VER_RESP,

        /// <summary>
        /// MSg response for boot loader version Data
        /// </summary>
        M_VALVE_B_GET_BOOT_VER_RESP,

        /// <summary>
        /// MSg request response for boot loader version
        /// </summary>
        M_BASE_B_GET_BOOT_VER_RESP,

        /// <summary>
        /// MSg to enable Head user Programming
        /// </summary>
        M_HEAD_B_ENABLE_USER_PROG,

        /// <summary>
        /// MSg to enable BT user Programming
        /// </summary>
        M_IV_B_ENABLE_USER_PROG,

        /// <summary>
        /// MSg to enable Leg user Programming
        /// </summary>
        M_LEG_B_ENABLE_USER_PROG,

        /// <summary>
        /// MSg to enable Valve user Programming
        /// </summary>
        M_VALVE_B_ENABLE_USER_PROG,

        /// <summary>
        /// MSg request to enable Base user Programming
        /// </summary>
        M_BASE_B_ENABLE_USER_PROG,

        /// <summary>
        /// MSg to Program row for Head 
        /// </summary>
        M_HEAD_B_PROG_ROW,

        /// <summary>
        /// MSg to Program row for BT 
        /// </summary>
        M_IV_B_PROG_ROW,

        /// <summary>
        /// MSg to Program row for Leg 
        /// </summary>
        M_LEG_B_PROG_ROW,

        /// <summary>
        /// MSg to Program row for Valve 
        /// </summary>
        M_VALVE_B_PROG_ROW,

        /// <summary>
        /// MSg request  Base board reboot
        /// </summary>
        M_BASE_B_REBOOT,
        
        /// <summary>
        /// MSg file system request
        /// </summary>
        M_FS_REQ_VER,
        
        /// <summary>
        /// MSg file system response
        /// </summary>
        M_FS_RESP_VER,

        /// <summary>
        /// MSg to prepare Compressor board boot system
        /// </summary>
        M_COMPRESSOR_B_ENTER_BOOT,

        /// <summary>
        /// MSg to program Compressor flash page
        /// </summary>
        M_COMPRESSOR_B_PROG_PAGE,

        /// <summary>
        /// MSg to program flash data
        /// </summary>
        M_COMPRESSOR_B_PROG_DATA,

        /// <summary>
        /// MSg  response for program msg
        /// </summary>
        M_COMPRESSOR_B_BOOT_RESP,

        /// <summary>
        /// MSg to exit boot mode and start normal code
        /// </summary>
        M_COMPRESSOR_B_EXIT_BOOT,

        /// <summary>
        /// MSg  to erase Compressor flash
        /// </summary>
        M_COMPRESSOR_B_ERASE_FLASH,

        /// <summary>
        /// MSg to get Compressor boot loader version
        /// </summary>
        M_COMPRESSOR_B_GET_BOOT_VER,

        /// <summary>
        /// MSg response for boot loader version Data
        /// </summary>
        M_COMPRESSOR_B_GET_BOOT_VER_RESP,

        /// <summary>
        /// MSg to enable Compressor user Programming
        /// </summary>
        M_COMPRESSOR_B_ENABLE_USER_PROG,

        /// <summary>
        /// MSg to Program row for Compressor 
        /// </summary>
        M_COMPRESSOR_B_PROG_ROW,

        /// <summary>
        /// MSg to prepare Pulse board boot system
        /// </summary>
        M_PULSE_B_ENTER_BOOT,

        /// <summary>
        /// MSg to program Pulse flash page
        /// </summary>
        M_PULSE_B_PROG_PAGE,

        /// <summary>
        /// MSg to program Pulse data
        /// </summary>
        M_PULSE_B_PROG_DATA,

        /// <summary>
        /// MSg  response for program msg
        /// </summary>
        M_PULSE_B_BOOT_RESP,

        /// <summary>
        /// MSg to exit boot mode and start normal code
        /// </summary>
        M_PULSE_B_EXIT_BOOT,

        /// <summary>
        /// MSg  to erase Pulse flash
        /// </summary>
        M_PULSE_B_ERASE_FLASH,

        /// <summary>
        /// MSg to get Pulse boot loader version
        /// </summary>
        M_PULSE_B_GET_BOOT_VER,

        /// <summary>
        /// MSg response for boot loader version Data
        /// </summary>
        M_PULSE_B_GET_BOOT_VER_RESP,

        /// <summary>
        /// MSg to enable Pulse user Programming
        /// </summary>
        M_PULSE_B_ENABLE_USER_PROG,

        /// <summary>
        /// MSg to Program row for Pulse 
        /// </summary>
        M_PULSE_B_PROG_ROW
    }

    /// <summary>
    /// FileTransfer Related messages
    /// </summary>
    public enum T_FILESYS
    {
        /// <summary>
        /// Msg Indicating the starting of file to Base board
        /// </summary>
        M_FT_FILE_TO_BASE_B_START = 1,

        /// <summary>
        /// Msg Indicating the File data Transfer
        /// </summary>
        M_FT_FILE_TO_BASE_B_DATA,

        /// <summary>
        /// Msg Indicating the End of File Transfer
        /// </summary>
        M_FT_FILE_TO_BASE_B_END,

        /// <summary>
        /// Msg Indicating the File Status
        /// </summary>
        M_FT_FILE_TO_BASE_B_RESP,

        /// <summary>
        /// Msg Indicating the Blck Size
        /// </summary>
        M_FT_FILE_TO_BASE_B_SIZE,
    }

    /// <summary>
    /// Messages realted to Power Elemnets in the system
    /// </summary>
    public enum T_POWER
    {
        /// <summary>
        /// msg to power off  baseboard
        /// </summary>
        M_BASE_B_POWER_OFF = 1,

        /// <summary>
        /// msg to control WLAN
        /// </summary>
        M_BASE_B_WLAN_ONOFF,

        /// <summary>
        /// Battery msg type request Average Time to Empty
        /// </summary>
        M_BATTERY_REQ_AVG_TIME_TO_EMPTY = 3,

        /// <summary>
        /// Battery msg type  Average Time to Empty
        /// </summary>
        M_BATTERY_AVG_TIME_TO_EMPTY,

        /// <summary>
        /// Battery msg type request Remaining capacity 
        /// </summary>
        M_BATTERY_REQ_REMAINING_CAPACITY,       

        /// <summary>
        /// Battery msg type Remaining capacity 
        /// </summary>
        M_BATTERY_REMAINING_CAPACITY,

        /// <summary>
        /// Battery msg type request Relative charge State 
        /// </summary>
        M_BATTERY_REQ_RELATIVE_CHARGE_STATE,       

        /// <summary>
        /// Battery msg type  Relative charge State 
        /// </summary>
        M_BATTERY_RELATIVE_CHARGE_STATE,

        /// <summary>
        /// Battery msg type request Time to empty
        /// </summary>
        M_BATTERY_REQ_TIME_TO_EMPTY,       

        /// <summary>
        /// Battery msg type  Time to empty
        /// </summary>
        M_BATTERY_TIME_TO_EMPTY,

        /// <summary>
        /// Battery msg type request Temperature 
        /// </summary>
        M_BATTERY_REQ_TEMPERATURE,       

        /// <summary>
        /// Battery msg type  Temperature 
        /// </summary>
        M_BATTERY_TEMPERATURE,

        /// <summary>
        /// Battery msg type request Voltage 
        /// </summary>
        M_BATTERY_REQ_VOLTAGE,       

        /// <summary>
        /// Battery msg type - Voltage 
        /// </summary>
        M_BATTERY_VOLTAGE,

        /// <summary>
        /// Battery msg type request Current 
        /// </summary>
        M_BATTERY_REQ_CURRENT,       

        /// <summary>
        /// Battery msg type  Current 
        /// </summary>
        M_BATTERY_CURRENT,

        /// <summary>
        /// Battery msg type request Average Current 
        /// </summary>
        M_BATTERY_REQ_AVG_CURRENT,       

        /// <summary>
        /// Battery msg type  Average Current 
        /// </summary>
        M_BATTERY_AVG_CURRENT,

        /// <summary>
        /// Battery msg type request status 
        /// </summary>
        M_BATTERY_REQ_STATUS = 23,       

        /// <summary>
        /// Battery msg typestatus 
        /// </summary>
        M_BATTERY_STATUS,

        /// <summary>
        /// Battery msg type request cycle count 
        /// </summary>
        M_BATTERY_REQ_CYCLE_COUNT,       

        /// <summary>
        /// Battery msg type cycle count 
        /// </summary>
        M_BATTERY_CYCLE_COUNT,

        /// <summary>
        /// Battery msg type request design capacity 
        /// </summary>
        M_BATTERY_REQ_DESIGN_CAPACITY,       

        /// <summary>
        /// Battery msg type design capacity 
        /// </summary>
        M_BATTERY_DESIGN_CAPACITY,

        /// <summary>
        /// Battery msg type request design voltage 
        /// </summary>
        M_BATTERY_REQ_DESIGN_VOLTAGE,       

        /// <summary>
        /// Battery msg type design voltage 
        /// </summary>
        M_BATTERY_DESIGN_VOLTAGE,

        /// <summary>
        /// Battery msg type request Manufacturer date 
        /// </summary>
        M_BATTERY_REQ_MANUFACURER_DATE,       

        /// <summary>
        /// Battery msg type Manufacturer date 
        /// </summary>
        M_BATTERY_MANUFACURER_DATE,

        /// <summary>
        /// Battery msg type request serial number 
        /// </summary>
        M_BATTERY_REQ_SERIALNUMBER,       

        /// <summary>
        /// Battery msg type serial number 
        /// </summary>
        M_BATTERY_SERIALNUMBER,

        /// <summary>
        /// msg to control Shutdown 
        /// </summary>
        M_FS_SHUTDOWN,

        /// <summary>
        /// msg to control power system shutdown - from head board
        /// </summary>
        M_SOM_SHUTDOWN,

        /// <summary>
        /// msg to get cumulatinve batteries Onboard - Average Time to Empty
        /// </summary>
        M_BATTERIES_AVG_TIME_TO_EMPTY,

        /// <summary>
        /// msg to get cumulatinve batteries Onboard - Relative charge State 
        /// </summary>
        M_BATTERIES_RELATIVE_CHARGE_STATE,

        /// <summary>
        /// msg to get cumulatinve batteries Onboard - status 
        /// </summary>
        M_BATTERIES_STATUS,

        /// <summary>
        /// msg to set battery charge 
        /// </summary>
        M_BATTERY_SET_CHARGE,

        /// <summary>
        /// Msg battery Alaram
        /// </summary>
        M_BATTERY_ALARM,

        /// <summary>
        /// Msg to retrieve Onboard power node address
        /// </summary>
        M_GET_POWER_ONBOARD_STATUS,

        /// <summary>
        /// Msg for onbaord power node
        /// </summary>
        M_POWER_ONBOARD_STATUS,

        /// <summary>
        /// MSg to sleep all subsystems and power head board before temp powerdown
        /// </summary>
        M_TEMP_POWERDOWN_1MIN,

        /// <summary>
        /// Tell subsystems they are about to turn off power or jump directly to bootloader
        /// </summary>
        M_REQ_FAST_SHUTDOWN_SAFE,

        /// <summary>
        /// Confirm all subsystems are ready for power down/bootloader
        /// </summary>
        M_RESP_FAST_SHUTDOWN_SAFE,

        /// <summary>
        /// Tag out onoff - for starting up the RFID without power
        /// </summary>
        M_SET_RFID_ON_OFF = 48,

        /// <summary>
        /// Msg request  Base board temperature
        /// </summary>
        M_GET_BASE_BOARD_TEMP,

        /// <summary>
        /// Msg response for Base board temperature
        /// </summary>
        M_BASE_BOARD_TEMP,
    }

    /// <summary>
    /// BUS Commands
    /// </summary>
    public enum T_BUS_ERR
    {
        /// <summary>
        /// Resend requested 
        /// </summary>
        M_RESEND = 0,

        /// <summary>
        /// No answer from Drug Event microcontroller
        /// </summary>
        M_DRUG_EVENT_NO_DEVICE,

        /// <summary>
        /// No answer from Head microcontroller
        /// </summary>
        M_HEAD_NO_DEVICE,

        /// <summary>
        /// No answer from Valve microcontroller
        /// </summary>
        M_VALVE_NO_DEVICE,

        /// <summary>
        /// No answer from Leg microcontroller
        /// </summary>
        M_LEG_NO_DEVICE,

        /// <summary>
        /// BT microcontroller is answering
        /// </summary>
        M_IV_B_MSG_RESP,

        /// <summary>
        /// Head microcontroller is answering
        /// </summary>
        M_HEAD_B_MSG_RESP,

        /// <summary>
        /// Valve microcontroller is answering
        /// </summary>
        M_VALVE_B_MSG_RESP,

        /// <summary>
        /// Leg microcontroller is answering
        /// </summary>
        M_LEG_B_MSG_RESP,

        /// <summary>
        /// No conversation with the BT microcontroller 
        /// </summary>
        M_IV_B_MSG_NORESP,

        /// <summary>
        /// No conversation with the Head microcontroller 
        /// </summary>
        M_HEAD_B_MSG_NORESP,

        /// <summary>
        /// No conversation with the Valve microcontroller 
        /// </summary>
        M_VALVE_B_MSG_NORESP,

        /// <summary>
        /// No conversation with the Leg microcontroller 
        /// </summary>
        M_LEG_B_MSG_NORESP,

        /// <summary>
        /// COP microcontroller is answering
        /// </summary>
        M_COMP_B_MSG_RESP,

        /// <summary>
        /// No conversation with the COP microcontroller 
        /// </summary>
        M_COMP_B_MSG_NORESP,

        /// <summary>
        /// Pulse microcontroller is answering
        /// </summary>
        M_PULSE_B_MSG_RESP,

        /// <summary>
        /// No conversation with the Pulse microcontroller 
        /// </summary>
        M_PULSE_B_MSG_NORESP,

        /// <summary>
        /// No answer from COP microcontroller
        /// </summary>
        M_COMP_B_NO_DEVICE,

        /// <summary>
        /// No answer from Pulse microcontroller
        /// </summary>
        M_PULSE_B_NO_DEVICE,
    }

    /// <summary>
    /// shutdown source mapping 
    /// </summary>
    public enum T_SHUTDOWN_SOURCE
    {
        /// <summary>
        /// Shutdown from power button
        /// </summary>
        SHUTDOWN_SOURCE_POWER_BTN = 0,

        /// <summary>
        /// Shutdown from battery empty
        /// </summary>
        SHUTDOWN_SOURCE_BATT_EMPTY = 1,

        /// <summary>
        /// Shutdown request from SW
        /// </summary>
        SHUTDOWN_SOURCE_NONE = 2,

        /// <summary>
        /// Shutdown from high temp shut off
        /// </summary>
        SHUTDOWN_SOURCE_TEMPHIGH = 3
    }
}
