using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CALMEVIK;
using LC79_L89Program;
using Xunit;

public class FlashToolTests
{
    [Fact]
    public void Crc32GivesTheStandardCheckValue()
    {
        byte[] data = Encoding.ASCII.GetBytes("123456789");
        Assert.Equal(0xCBF43926U, CRC32.calculate_ether_crc32(0, data, data.Length));
    }

    [Fact]
    public void UpgradeCrcCoversTheLengthThenTheFile()
    {
        string path = Path.GetTempFileName();
        File.WriteAllBytes(path, Encoding.ASCII.GetBytes("123456789"));
        int size = 0;
        uint crc = 0;
        Assert.True(ClassLc79DUg.GetUpgrateFirmCRC(path, ref size, ref crc));
        Assert.Equal(9, size);
        byte[] all = new byte[13];
        BitConverter.GetBytes(9).CopyTo(all, 0);
        Encoding.ASCII.GetBytes("123456789").CopyTo(all, 4);
        Assert.Equal(CRC32.calculate_ether_crc32(0, all, all.Length), crc);
        Assert.False(ClassLc79DUg.GetUpgrateFirmCRC(path + ".missing", ref size, ref crc));
    }

    [Fact]
    public void LogRecordAppendsItsLines()
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "log.txt");
        Assert.True(ClassLogInfo.LogInfo_Record(new List<string> { "one\r\n", "two\r\n" }, path, LangageType.lang_Ch));
        Assert.True(ClassLogInfo.LogInfo_Record(new List<string> { "three\r\n" }, path, LangageType.lang_Ch));
        Assert.Equal("one\r\ntwo\r\nthree\r\n", File.ReadAllText(path));
    }
}
