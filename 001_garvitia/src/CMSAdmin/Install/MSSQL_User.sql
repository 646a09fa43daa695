CREATE TABLE draribex_User (
	UserID int NOT NULL PRIMARY KEY,
	UserName nvarchar(50) NOT NULL,
	UserEmail nvarchar(100) NOT NULL,
	UserPassword nvarchar(100) NOT NULL,
	GetPasswordCode nvarchar(50) NULL,
	GetPasswordCodeDate datetime NULL,
	RegDate datetime NOT NULL,
	UserStat int NOT NULL
)
GO
CREATE TABLE draribex_User_Power (
	UserPowerKey int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	UserPowerName nvarchar(50) NOT NULL,
	UserID int NOT NULL
)
GO
INSERT INTO draribex_User_Power (UserPowerName, UserID) VALUES (N'master', 1)
GO
