CREATE TABLE draribex_Sequence (
	SequenceName nvarchar(50) NOT NULL PRIMARY KEY,
	SequenceNO int NOT NULL
)
GO
CREATE TABLE draribex_SystemLog (
	SystemLogKey int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	SystemLogTypeKey int NOT NULL,
	UserID int NOT NULL,
	LogTitle nvarchar(200) NOT NULL,
	LogContext ntext NOT NULL,
	MessageType int NOT NULL,
	LogSubType nvarchar(50) NOT NULL,
	IsRead bit NOT NULL,
	LogFrom nvarchar(50) NOT NULL,
	EventID nvarchar(50) NOT NULL,
	LogDateTime datetime NOT NULL
)
GO
CREATE TABLE draribex_EmailAcount (
	EmailAcountKey int NOT NULL PRIMARY KEY,
	UserID int NOT NULL,
	EmailAccount nvarchar(100) NOT NULL,
	EmailPassword nvarchar(100) NOT NULL DEFAULT N'',
	EmailSMTP nvarchar(100) NOT NULL DEFAULT N'',
	EmailCC nvarchar(100) NOT NULL DEFAULT N''
)
GO
CREATE TABLE draribex_EmailTemplate (
	EmailTemplateName nvarchar(50) NOT NULL PRIMARY KEY,
	EmailTemplateTitle nvarchar(200) NOT NULL,
	EmailTemplateBody ntext NOT NULL
)
GO
INSERT INTO draribex_EmailTemplate (EmailTemplateName, EmailTemplateTitle, EmailTemplateBody) VALUES
(N'public', N'{Normal.WebName}', N'{Normal.WebName} {Normal.WebSite}'),
(N'userreg', N'欢迎注册{Normal.WebName}', N'{User.UserName}，您好！您已注册为{Normal.WebName}的用户，用户编号{User.UserID}，帐号状态：{User.UserStat}。'),
(N'usergetpasswword', N'{Normal.WebName}找回密码', N'{User.UserName}，您好！请在三天内打开下面的地址设置新密码：http://{Normal.WebSite}/CMSAdmin/User/UserGetPasswordReturn.aspx?UserID={User.UserID}&Code={User.GetPasswordCode}'),
(N'regfreedomain', N'免费域名{FreeDomain.DomainName}已注册：{FreeDomain.DomainStat}', N'{User.UserName}，您好！免费域名{FreeDomain.DomainName}已注册，转向{FreeDomain.DomainToUrl}，状态：{FreeDomain.DomainStat}。'),
(N'auditfreedomain', N'免费域名{FreeDomain.DomainName}已审核：{FreeDomain.DomainStat}', N'{User.UserName}，您好！免费域名{FreeDomain.DomainName}的状态：{FreeDomain.DomainStat}。'),
(N'testemailacount', N'{Normal.WebName}测试邮件', N'这是一封测试邮件，收到即说明邮件帐号可以使用。')
GO
CREATE TABLE draribex_IPAddress (StartIP bigint NOT NULL, EndIP bigint NOT NULL, Country nvarchar(100) NOT NULL, City nvarchar(100) NOT NULL)
GO
