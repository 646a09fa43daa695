CREATE TABLE draribex_FreeDomain_Domain (
	FreeDomainKey int NOT NULL PRIMARY KEY,
	UserID int NOT NULL,
	DomainName nvarchar(50) NOT NULL,
	DomainTitle nvarchar(100) NOT NULL,
	DomainToUrl nvarchar(255) NOT NULL,
	SiteTypeKey int NOT NULL,
	DomainNotes nvarchar(500) NOT NULL,
	DomainUnion nvarchar(255) NOT NULL,
	DomainRegDate datetime NOT NULL,
	DomainRegIP nvarchar(50) NOT NULL,
	DomainStat int NOT NULL,
	DomainAccess int NOT NULL DEFAULT 0,
	IsPublic bit NOT NULL
)
GO
CREATE TABLE draribex_FreeDomain_DomainCount (
	FreeDomainKey int NOT NULL,
	CountDate datetime NOT NULL,
	Counts int NOT NULL,
	PRIMARY KEY (FreeDomainKey, CountDate)
)
GO
CREATE TABLE draribex_FreeDomain_FreeAuditsUrl (
	FreeAuditsUrlName nvarchar(255) NOT NULL PRIMARY KEY,
	UrlType nvarchar(10) NOT NULL,
	UrlNotes nvarchar(255) NOT NULL
)
GO
CREATE TABLE draribex_FreeDomain_LawlessKeyword (
	LawlessKeyWordName nvarchar(255) NOT NULL PRIMARY KEY,
	LawlessKeyWordType int NOT NULL
)
GO
CREATE TABLE draribex_SiteType (
	SiteTypeKey int NOT NULL PRIMARY KEY,
	SiteTypeName nvarchar(50) NOT NULL
)
GO
INSERT INTO draribex_SiteType (SiteTypeKey, SiteTypeName) VALUES (1, N'综合门户')
GO
INSERT INTO draribex_SiteType (SiteTypeKey, SiteTypeName) VALUES (2, N'个人主页')
GO
INSERT INTO draribex_SiteType (SiteTypeKey, SiteTypeName) VALUES (3, N'企业网站')
GO
INSERT INTO draribex_SiteType (SiteTypeKey, SiteTypeName) VALUES (4, N'论坛博客')
GO
