/*
 * Keys for eight settings entries: serial parameters, server address, line and operator.
 */
namespace LC79_L89Program
{
    public enum InISectionCfgType
    {
        InISection_PortRate,
        InISection_NMEARate,
        InISection_StopBits,
        InISection_ByteSize,
        InISection_Parity,
        InISection_ServerIP,
        InISection_Line,
        InISection_Operator
    }
}
