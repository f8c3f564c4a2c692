namespace LC79_L89Program
{
    /// <summary>
    /// ImageOptions.baudRate 的取值（顺序同 GetUpgrateFirmImage）
    /// </summary>
    public enum SerialPortRate
    {
        Comm_Port_Speed_57600,
        Comm_Port_Speed_115200,
        Comm_Port_Speed_230400,
        Comm_Port_Speed_460800,
        Comm_Port_Speed_921600,
        Comm_Port_Speed_4800,
        Comm_Port_Speed_9600,
        Comm_Port_Speed_14400,
        Comm_Port_Speed_19200,
        Comm_Port_Speed_38400
    }
}
