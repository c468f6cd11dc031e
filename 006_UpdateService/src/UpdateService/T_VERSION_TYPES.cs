/*
 * Lists paired version request and response message codes, with each response directly following
 * its request.
 */
namespace UpdateService
{
    public enum T_VERSION_TYPES
    {
        /// <summary>
        /// Starting at 1 makes every request odd and its response the next even value, e.g. HEAD
        /// request 5, response 6.
        /// </summary>
        M_REQ_VERSION_BASE_B = 1,
        M_RESP_VERSION_BASE_B,

        M_REQ_VERSION_DRUG_EV,
        M_RESP_VERSION_DRUG_EV,

        M_REQ_VERSION_HEAD,
        M_RESP_VERSION_HEAD,

        M_REQ_VERSION_VALVE_B,
        M_RESP_VERSION_VALVE_B,

        M_REQ_VERSION_LEG_B,
        M_RESP_VERSION_LEG_B,

        M_REQ_VERSION_FPGA,
        M_RESP_VERSION_FPGA,
        
        M_REQ_VERSION_COMP_B,
        M_RESP_VERSION_COMP_B,
        
        M_REQ_VERSION_PULSE_B,
        M_RESP_VERSION_PULSE_B,
    }
}
