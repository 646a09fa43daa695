CREATE TABLE draribex_Count_Site (
	wid nvarchar(50) NOT NULL PRIMARY KEY,
	UserID int NOT NULL,
	siteName nvarchar(100) NOT NULL,
	siteUrl nvarchar(200) NOT NULL,
	siteTypeKey int NOT NULL,
	startData datetime NOT NULL,
	maxPV int NOT NULL,
	maxPVData datetime NOT NULL,
	maxUV int NOT NULL,
	maxUVData datetime NOT NULL,
	maxIP int NOT NULL,
	maxIPData datetime NOT NULL,
	totalPV bigint NOT NULL,
	totalUV bigint NOT NULL,
	totalIP bigint NOT NULL,
	DealDate datetime NOT NULL,
	isdeal nvarchar(1) NOT NULL,
	currentdealDateTime datetime NOT NULL
)
GO
CREATE TABLE draribex_Count_Date (
	wid nvarchar(50) NOT NULL,
	countDate datetime NOT NULL,
	yearCount int NOT NULL,
	monthCount int NOT NULL,
	dayCount int NOT NULL,
	PV int NOT NULL DEFAULT 0,
	UV int NOT NULL DEFAULT 0,
	IP int NOT NULL DEFAULT 0,
	averageAccess int NULL,
	directAccess int NOT NULL DEFAULT 0,
	oldclient int NOT NULL DEFAULT 0,
	SE int NOT NULL DEFAULT 0,
	SEIP int NOT NULL DEFAULT 0,
	directIP int NOT NULL DEFAULT 0,
	PVtime1 int NOT NULL DEFAULT 0,
	PVtime2 int NOT NULL DEFAULT 0,
	PVtime3 int NOT NULL DEFAULT 0,
	PVtime4 int NOT NULL DEFAULT 0,
	PVtime5 int NOT NULL DEFAULT 0,
	PVtime6 int NOT NULL DEFAULT 0,
	PVtime7 int NOT NULL DEFAULT 0,
	PVtime8 int NOT NULL DEFAULT 0,
	PVtime9 int NOT NULL DEFAULT 0,
	PVtime10 int NOT NULL DEFAULT 0,
	PVtime11 int NOT NULL DEFAULT 0,
	PVtime12 int NOT NULL DEFAULT 0,
	PVtime13 int NOT NULL DEFAULT 0,
	PVtime14 int NOT NULL DEFAULT 0,
	PVtime15 int NOT NULL DEFAULT 0,
	PVtime16 int NOT NULL DEFAULT 0,
	PVtime17 int NOT NULL DEFAULT 0,
	PVtime18 int NOT NULL DEFAULT 0,
	PVtime19 int NOT NULL DEFAULT 0,
	PVtime20 int NOT NULL DEFAULT 0,
	PVtime21 int NOT NULL DEFAULT 0,
	PVtime22 int NOT NULL DEFAULT 0,
	PVtime23 int NOT NULL DEFAULT 0,
	PVtime24 int NOT NULL DEFAULT 0,
	UVtime1 int NOT NULL DEFAULT 0,
	UVtime2 int NOT NULL DEFAULT 0,
	UVtime3 int NOT NULL DEFAULT 0,
	UVtime4 int NOT NULL DEFAULT 0,
	UVtime5 int NOT NULL DEFAULT 0,
	UVtime6 int NOT NULL DEFAULT 0,
	UVtime7 int NOT NULL DEFAULT 0,
	UVtime8 int NOT NULL DEFAULT 0,
	UVtime9 int NOT NULL DEFAULT 0,
	UVtime10 int NOT NULL DEFAULT 0,
	UVtime11 int NOT NULL DEFAULT 0,
	UVtime12 int NOT NULL DEFAULT 0,
	UVtime13 int NOT NULL DEFAULT 0,
	UVtime14 int NOT NULL DEFAULT 0,
	UVtime15 int NOT NULL DEFAULT 0,
	UVtime16 int NOT NULL DEFAULT 0,
	UVtime17 int NOT NULL DEFAULT 0,
	UVtime18 int NOT NULL DEFAULT 0,
	UVtime19 int NOT NULL DEFAULT 0,
	UVtime20 int NOT NULL DEFAULT 0,
	UVtime21 int NOT NULL DEFAULT 0,
	UVtime22 int NOT NULL DEFAULT 0,
	UVtime23 int NOT NULL DEFAULT 0,
	UVtime24 int NOT NULL DEFAULT 0,
	IPtime1 int NOT NULL DEFAULT 0,
	IPtime2 int NOT NULL DEFAULT 0,
	IPtime3 int NOT NULL DEFAULT 0,
	IPtime4 int NOT NULL DEFAULT 0,
	IPtime5 int NOT NULL DEFAULT 0,
	IPtime6 int NOT NULL DEFAULT 0,
	IPtime7 int NOT NULL DEFAULT 0,
	IPtime8 int NOT NULL DEFAULT 0,
	IPtime9 int NOT NULL DEFAULT 0,
	IPtime10 int NOT NULL DEFAULT 0,
	IPtime11 int NOT NULL DEFAULT 0,
	IPtime12 int NOT NULL DEFAULT 0,
	IPtime13 int NOT NULL DEFAULT 0,
	IPtime14 int NOT NULL DEFAULT 0,
	IPtime15 int NOT NULL DEFAULT 0,
	IPtime16 int NOT NULL DEFAULT 0,
	IPtime17 int NOT NULL DEFAULT 0,
	IPtime18 int NOT NULL DEFAULT 0,
	IPtime19 int NOT NULL DEFAULT 0,
	IPtime20 int NOT NULL DEFAULT 0,
	IPtime21 int NOT NULL DEFAULT 0,
	IPtime22 int NOT NULL DEFAULT 0,
	IPtime23 int NOT NULL DEFAULT 0,
	IPtime24 int NOT NULL DEFAULT 0,
	PRIMARY KEY (wid, countDate)
)
GO
CREATE TABLE draribex_Count_Month (
	countDate datetime NOT NULL,
	wid nvarchar(50) NOT NULL,
	PV int NOT NULL,
	UV int NOT NULL,
	IP int NOT NULL,
	yearCount int NOT NULL,
	monthCount int NOT NULL
)
GO
CREATE TABLE draribex_Count_UV (
	countDate datetime NOT NULL,
	countDateTime datetime NOT NULL,
	wid nvarchar(50) NOT NULL,
	UV bigint NOT NULL,
	totalUV int NOT NULL
)
GO
CREATE TABLE draribex_Count_IP (
	wid nvarchar(50) NOT NULL,
	countDate datetime NOT NULL,
	countDateTime datetime NOT NULL,
	IP nvarchar(50) NOT NULL,
	PV int NOT NULL,
	UV int NOT NULL,
	yearCount int NOT NULL,
	monthCount int NOT NULL,
	dayCount int NOT NULL
)
GO
CREATE TABLE draribex_Count_SE (
	countDate datetime NOT NULL,
	wid nvarchar(50) NOT NULL,
	SEKey nvarchar(50) NOT NULL,
	PV int NOT NULL,
	UV int NOT NULL,
	IP int NOT NULL,
	averageAccess int NULL,
	yearCount int NOT NULL,
	monthCount int NOT NULL,
	dayCount int NOT NULL
)
GO
CREATE TABLE draribex_Count_Keyword (
	countDate datetime NOT NULL,
	wid nvarchar(50) NOT NULL,
	countDateTime datetime NULL,
	yearCount int NOT NULL,
	monthCount int NOT NULL,
	dayCount int NOT NULL,
	keywords nvarchar(200) NOT NULL,
	SEKey nvarchar(50) NOT NULL,
	SEUrl nvarchar(1000) NOT NULL,
	PV int NOT NULL,
	urlFrom nvarchar(1000) NOT NULL
)
GO
CREATE TABLE draribex_Count_Area (
	countDate datetime NOT NULL,
	wid nvarchar(50) NOT NULL,
	PV int NOT NULL,
	UV int NOT NULL,
	IP int NOT NULL,
	yearCount int NOT NULL,
	monthCount int NOT NULL,
	dayCount int NOT NULL,
	country nvarchar(100) NOT NULL,
	city nvarchar(100) NOT NULL,
	areaType int NOT NULL
)
GO
CREATE TABLE draribex_Count_Browser (
	countDate datetime NOT NULL,
	wid nvarchar(50) NOT NULL,
	browser nvarchar(50) NOT NULL,
	PV int NOT NULL,
	UV int NOT NULL,
	IP int NOT NULL,
	yearCount int NOT NULL,
	monthCount int NOT NULL,
	dayCount int NOT NULL
)
GO
CREATE TABLE draribex_Count_Lang (
	countDate datetime NOT NULL,
	wid nvarchar(50) NOT NULL,
	lang nvarchar(50) NOT NULL,
	PV int NOT NULL,
	UV int NOT NULL,
	IP int NOT NULL,
	yearCount int NOT NULL,
	monthCount int NOT NULL,
	dayCount int NOT NULL
)
GO
CREATE TABLE draribex_Count_OS (
	countDate datetime NOT NULL,
	wid nvarchar(50) NOT NULL,
	os nvarchar(50) NOT NULL,
	PV int NOT NULL,
	UV int NOT NULL,
	IP int NOT NULL,
	yearCount int NOT NULL,
	monthCount int NOT NULL,
	dayCount int NOT NULL
)
GO
CREATE TABLE draribex_Count_Screen (
	countDate datetime NOT NULL,
	wid nvarchar(50) NOT NULL,
	screen nvarchar(50) NOT NULL,
	PV int NOT NULL,
	UV int NOT NULL,
	IP int NOT NULL,
	yearCount int NOT NULL,
	monthCount int NOT NULL,
	dayCount int NOT NULL
)
GO
CREATE TABLE draribex_Count_BrVer (
	countDate datetime NOT NULL,
	wid nvarchar(50) NOT NULL,
	brver nvarchar(100) NOT NULL,
	browser nvarchar(50) NOT NULL,
	PV int NOT NULL,
	UV int NOT NULL,
	IP int NOT NULL,
	yearCount int NOT NULL,
	monthCount int NOT NULL,
	dayCount int NOT NULL
)
GO
CREATE TABLE draribex_Count_UrlFrom (
	countDate datetime NOT NULL,
	wid nvarchar(50) NOT NULL,
	urlFrom nvarchar(1000) NOT NULL,
	PV int NOT NULL,
	UV int NOT NULL,
	IP int NOT NULL,
	yearCount int NOT NULL,
	monthCount int NOT NULL,
	dayCount int NOT NULL
)
GO
CREATE TABLE draribex_Count_UrlFromDetail (
	countDate datetime NOT NULL,
	wid nvarchar(50) NOT NULL,
	urlFrom nvarchar(1000) NOT NULL,
	PV int NOT NULL,
	UV int NOT NULL,
	IP int NOT NULL,
	yearCount int NOT NULL,
	monthCount int NOT NULL,
	dayCount int NOT NULL
)
GO
CREATE TABLE draribex_Count_UrlCome (
	countDate datetime NOT NULL,
	wid nvarchar(50) NOT NULL,
	urlCome nvarchar(1000) NOT NULL,
	PV int NOT NULL,
	UV int NOT NULL,
	IP int NOT NULL,
	yearCount int NOT NULL,
	monthCount int NOT NULL,
	dayCount int NOT NULL
)
GO
CREATE TABLE draribex_Count_UrlComeDetail (
	countDate datetime NOT NULL,
	wid nvarchar(50) NOT NULL,
	urlCome nvarchar(1000) NOT NULL,
	PV int NOT NULL,
	UV int NOT NULL,
	IP int NOT NULL,
	yearCount int NOT NULL,
	monthCount int NOT NULL,
	dayCount int NOT NULL
)
GO
CREATE TABLE draribex_WebBrowser_Browser (
	pk int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	comment nvarchar(200) NOT NULL
)
GO
CREATE TABLE draribex_WebBrowser_Lang (
	pk int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	comment nvarchar(200) NOT NULL
)
GO
CREATE TABLE draribex_WebBrowser_OS (
	pk int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	comment nvarchar(200) NOT NULL
)
GO
CREATE TABLE draribex_WebBrowser_Screen (
	pk int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	comment nvarchar(200) NOT NULL
)
GO
CREATE TABLE draribex_Area_Country (
	CountryKey int NOT NULL PRIMARY KEY,
	Country nvarchar(50) NOT NULL
)
GO
INSERT INTO draribex_Area_Country (CountryKey, Country) VALUES (1, N'中国')
GO
CREATE TABLE draribex_Area_Province (
	ProvinceKey int NOT NULL PRIMARY KEY,
	Province nvarchar(50) NOT NULL
)
GO
INSERT INTO draribex_Area_Province (ProvinceKey, Province) VALUES (1, N'北京市'), (2, N'上海市'), (3, N'天津市'), (4, N'重庆市'), (5, N'河北省'), (6, N'山西省'), (7, N'内蒙古'), (8, N'辽宁省'), (9, N'吉林省'), (10, N'黑龙江省'), (11, N'江苏省'), (12, N'浙江省'), (13, N'安徽省'), (14, N'福建省'), (15, N'江西省'), (16, N'山东省'), (17, N'河南省'), (18, N'湖北省'), (19, N'湖南省'), (20, N'广东省'), (21, N'广西省'), (22, N'海南省'), (23, N'四川省'), (24, N'贵州省'), (25, N'云南省'), (26, N'西藏'), (27, N'陕西省'), (28, N'甘肃省'), (29, N'青海省'), (30, N'新疆'), (31, N'宁夏'), (32, N'台湾省'), (33, N'香港'), (34, N'澳门')
GO
