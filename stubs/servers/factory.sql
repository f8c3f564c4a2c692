-- Seed of the SQL Server stand-in (tds_server.py), run on sqlite3 at each start. A table
-- [Db].[dbo].[Table] of ClassServer's statements is stored here as [Db.dbo.Table].
-- The factory code names the FTP folder Firmware/l89c_al_p33/ (ClassServer.serverFtpFirmware).
create table [MaterialsDB.dbo.Cydevex_Expected_Material_PartNumer_Tb](CodeChar text);
insert into [MaterialsDB.dbo.Cydevex_Expected_Material_PartNumer_Tb] values('L89C_AL_P33');
-- Run records: Form1 inserts one per Start (ServerSqlTbColClass's Abstract_Log columns).
create table [LTNameList.dbo.LTNameList_Tb](Test_Time text, System_Ver text, SW_Type text, Config_Name text,
    Engineer_Mode text, IMEI text, Retest text, Abstract_Detail text, Bt_Addr text, Ret text, Modem_State text,
    Qlog_Path text, OTA_Ver text, System_Type text);
