CREATE TABLE draribex_InternetMonitor_GroupType (
	GrouyTypeKey nvarchar(50) NOT NULL PRIMARY KEY,
	grouyTypeName nvarchar(50) NOT NULL,
	threadsleep int NOT NULL,
	everyThreadMonitorCount int NOT NULL
)
GO
INSERT INTO draribex_InternetMonitor_GroupType (GrouyTypeKey, grouyTypeName, threadsleep, everyThreadMonitorCount) VALUES (N'default', N'默认监控组类型', 1000, 2)
GO
CREATE TABLE draribex_InternetMonitor_ServerLine (
	ServerLineKey nvarchar(50) NOT NULL PRIMARY KEY,
	lineName nvarchar(50) NOT NULL
)
GO
INSERT INTO draribex_InternetMonitor_ServerLine (ServerLineKey, lineName) VALUES (N'default', N'默认线路')
GO
CREATE TABLE draribex_InternetMonitor_MonitorGroup (
	MonitorGroupKey int NOT NULL PRIMARY KEY,
	GroupName nvarchar(100) NOT NULL,
	UserID int NOT NULL,
	GroupTypeKey nvarchar(50) NOT NULL,
	isrun bit NOT NULL,
	creatDate datetime NOT NULL,
	activeType bit NOT NULL,
	updateStat nvarchar(10) NOT NULL DEFAULT N'',
	server nvarchar(255) NOT NULL DEFAULT N''
)
GO
CREATE TABLE draribex_InternetMonitor_MonitorGroupServerLine (
	MonitorGroupKey int NOT NULL,
	ServerLineKey nvarchar(50) NOT NULL,
	PRIMARY KEY (MonitorGroupKey, ServerLineKey)
)
GO
CREATE TABLE draribex_InternetMonitor_MonitorObjectType (
	MonitorObjectTypeKey nvarchar(20) NOT NULL PRIMARY KEY,
	MonitorTypeName nvarchar(50) NOT NULL
)
GO
INSERT INTO draribex_InternetMonitor_MonitorObjectType (MonitorObjectTypeKey, MonitorTypeName) VALUES
(N'ping', N'Ping'),
(N'socket', N'端口'),
(N'weburl', N'网页是否正常'),
(N'webpage', N'网页内容')
GO
CREATE TABLE draribex_InternetMonitor_MonitorObject (
	MonitorObjectKey int NOT NULL PRIMARY KEY,
	MonitorObjectTypeKey nvarchar(20) NOT NULL,
	MonitorGroupKey int NOT NULL,
	MonitorObjectName nvarchar(100) NOT NULL,
	MonitorEntityKey int NOT NULL,
	CreatDate datetime NOT NULL,
	MonitorCycle int NOT NULL,
	MonitorRunType int NOT NULL,
	MonitorRunOnDate datetime NOT NULL,
	MonitorValueRecordCycle int NOT NULL,
	isRun bit NOT NULL,
	isDefault bit NOT NULL,
	Continuerrrorcount int NOT NULL,
	Times int NOT NULL,
	Errrortimes int NOT NULL,
	errorPauseTime nvarchar(100) NOT NULL DEFAULT N'',
	AlertStats nvarchar(20) NOT NULL DEFAULT N'',
	AlertContinueErrorCount int NOT NULL DEFAULT 0
)
GO
CREATE TABLE draribex_InternetMonitor_PingEntity (
	MonitorEntityKey int NOT NULL PRIMARY KEY,
	Server nvarchar(255) NOT NULL
)
GO
CREATE TABLE draribex_InternetMonitor_SocketEntity (
	MonitorEntityKey int NOT NULL PRIMARY KEY,
	Server nvarchar(255) NOT NULL,
	port int NOT NULL
)
GO
CREATE TABLE draribex_InternetMonitor_WebPage200Entity (
	MonitorEntityKey int NOT NULL PRIMARY KEY,
	Server nvarchar(255) NOT NULL
)
GO
CREATE TABLE draribex_InternetMonitor_WebPageEntity (
	MonitorEntityKey int NOT NULL PRIMARY KEY,
	Server nvarchar(255) NOT NULL,
	CorrectContext ntext NOT NULL,
	MonitorType nvarchar(10) NOT NULL,
	Encoding nvarchar(20) NOT NULL,
	MaxReturnCount int NOT NULL
)
GO
CREATE TABLE draribex_InternetMonitor_PingResult (
	MonitorEntityResultKey int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	MonitorEntityKey int NOT NULL,
	MonitorResult ntext NULL,
	isSuccess bit NOT NULL DEFAULT 0,
	AverageTimeout float NOT NULL DEFAULT 0,
	Maxtimeout float NOT NULL DEFAULT 0,
	Mintimeout float NOT NULL DEFAULT 0,
	MonitorTimes int NOT NULL DEFAULT 0,
	ErrorTimes int NOT NULL DEFAULT 0,
	Message nvarchar(1000) NOT NULL DEFAULT N'',
	creatDate datetime NOT NULL,
	ServerLineKey nvarchar(50) NOT NULL,
	IP nvarchar(50) NOT NULL DEFAULT N'',
	Buffer int NOT NULL DEFAULT 0,
	TTL int NOT NULL DEFAULT 0,
	ResultType int NOT NULL DEFAULT 0
)
GO
CREATE TABLE draribex_InternetMonitor_SocketResult (
	MonitorEntityResultKey int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	MonitorEntityKey int NOT NULL,
	MonitorResult ntext NULL,
	isSuccess bit NOT NULL DEFAULT 0,
	AverageTimeout float NOT NULL DEFAULT 0,
	Maxtimeout float NOT NULL DEFAULT 0,
	Mintimeout float NOT NULL DEFAULT 0,
	MonitorTimes int NOT NULL DEFAULT 0,
	ErrorTimes int NOT NULL DEFAULT 0,
	Message nvarchar(1000) NOT NULL DEFAULT N'',
	creatDate datetime NOT NULL,
	ServerLineKey nvarchar(50) NOT NULL,
	IP nvarchar(50) NOT NULL DEFAULT N'',
	ResultType int NOT NULL DEFAULT 0
)
GO
CREATE TABLE draribex_InternetMonitor_WebPage200Result (
	MonitorEntityResultKey int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	MonitorEntityKey int NOT NULL,
	MonitorResult ntext NULL,
	isSuccess bit NOT NULL DEFAULT 0,
	AverageTimeout float NOT NULL DEFAULT 0,
	Maxtimeout float NOT NULL DEFAULT 0,
	Mintimeout float NOT NULL DEFAULT 0,
	MonitorTimes int NOT NULL DEFAULT 0,
	ErrorTimes int NOT NULL DEFAULT 0,
	Message nvarchar(1000) NOT NULL DEFAULT N'',
	creatDate datetime NOT NULL,
	ServerLineKey nvarchar(50) NOT NULL,
	ResultType int NOT NULL DEFAULT 0
)
GO
CREATE TABLE draribex_InternetMonitor_WebPageResult (
	MonitorEntityResultKey int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	MonitorEntityKey int NOT NULL,
	MonitorValue float NOT NULL DEFAULT 0,
	isOnline bit NOT NULL DEFAULT 0,
	ValueMessage nvarchar(1000) NOT NULL DEFAULT N'',
	ServerLineKey nvarchar(50) NOT NULL,
	creatDate datetime NOT NULL,
	ResultType int NOT NULL DEFAULT 0
)
GO
CREATE TABLE draribex_InternetMonitor_MonitorAlert (
	MonitorAlertKey int NOT NULL PRIMARY KEY,
	MonitorObjectKey int NOT NULL,
	MonitorAlertName nvarchar(100) NOT NULL,
	Property nvarchar(50) NOT NULL,
	PropertyName nvarchar(50) NOT NULL,
	Operatore nvarchar(10) NOT NULL,
	AlertValueMin nvarchar(50) NOT NULL,
	AlertValueMax nvarchar(50) NOT NULL,
	PropertyType nvarchar(20) NOT NULL,
	Times int NOT NULL,
	AlertSuccessTimes int NOT NULL,
	CreatDate datetime NOT NULL,
	IsRun bit NOT NULL,
	isDefault bit NOT NULL,
	MessageType int NOT NULL,
	ServerLineKey nvarchar(50) NOT NULL
)
GO
CREATE TABLE draribex_InternetMonitor_AlertAccount (
	AlertAccountKey int NOT NULL PRIMARY KEY,
	MonitorAlertKey int NOT NULL,
	AlertSenderType nvarchar(20) NOT NULL,
	AlertKey int NOT NULL,
	isActive bit NOT NULL,
	isSendEveryReSuccess bit NOT NULL,
	isSendReSuccess bit NOT NULL,
	Continuerrrorcount int NOT NULL,
	CreatDate datetime NOT NULL
)
GO
CREATE TABLE draribex_InternetMonitor_AlertTemplate (
	TemplateKey int NOT NULL PRIMARY KEY,
	AlertAccountKey int NOT NULL,
	resultType nvarchar(20) NOT NULL,
	contextType nvarchar(50) NOT NULL,
	templateTitle nvarchar(200) NOT NULL,
	templateContext ntext NOT NULL,
	alertType nvarchar(20) NOT NULL,
	CreatDate datetime NOT NULL
)
GO
CREATE TABLE draribex_InternetMonitor_AlertSender (
	AlertSenderTypeKey nvarchar(20) NOT NULL PRIMARY KEY,
	AlertSenderTypeName nvarchar(50) NOT NULL
)
GO
INSERT INTO draribex_InternetMonitor_AlertSender (AlertSenderTypeKey, AlertSenderTypeName) VALUES (N'email', N'电子邮件')
GO
CREATE TABLE draribex_InternetMonitor_MonitorGroupUpdate (
	MonitorGroupUpdateKey int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	MonitorGroupKey int NOT NULL,
	updateStat nvarchar(10) NOT NULL,
	GroupTypeKey nvarchar(50) NOT NULL,
	ServerLineKey nvarchar(50) NOT NULL
)
GO
CREATE TABLE draribex_InternetMonitor_AlertGroupUpdate (
	AlertGroupUpdateKey int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	MonitorObjectKey int NOT NULL,
	GroupTypeKey nvarchar(50) NOT NULL,
	ServerLineKey nvarchar(50) NOT NULL
)
GO
CREATE TABLE draribex_InternetMonitor_BlackServerAddress (
	ServerAddress nvarchar(255) NOT NULL PRIMARY KEY
)
GO
CREATE VIEW V_draribex_Intermonitor_AlertLog AS
SELECT l.SystemLogKey, l.SystemLogTypeKey, l.UserID, l.LogTitle, l.LogContext, l.MessageType, l.LogSubType, l.IsRead, l.LogFrom, l.EventID, l.LogDateTime,
	a.MonitorAlertKey, a.MonitorObjectKey, a.MonitorAlertName, a.Property, a.PropertyName, a.Operatore, a.AlertValueMin, a.AlertValueMax, a.PropertyType,
	a.Times, a.AlertSuccessTimes, a.CreatDate, a.ServerLineKey,
	o.MonitorObjectTypeKey, o.MonitorGroupKey, o.MonitorObjectName, o.MonitorEntityKey, o.MonitorCycle, o.MonitorRunType, o.MonitorRunOnDate,
	o.MonitorValueRecordCycle, o.Continuerrrorcount, o.Errrortimes, o.errorPauseTime AS ErrorPauseTime, o.AlertStats, o.AlertContinueErrorCount,
	g.GroupName, g.GroupTypeKey, g.updateStat, g.server
FROM draribex_SystemLog l
	INNER JOIN draribex_InternetMonitor_MonitorAlert a ON l.EventID = CAST(a.MonitorAlertKey AS varchar(20))
	INNER JOIN draribex_InternetMonitor_MonitorObject o ON a.MonitorObjectKey = o.MonitorObjectKey
	INNER JOIN draribex_InternetMonitor_MonitorGroup g ON o.MonitorGroupKey = g.MonitorGroupKey
GO
