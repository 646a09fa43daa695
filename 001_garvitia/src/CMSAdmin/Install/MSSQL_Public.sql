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
