CREATE TABLE draribex_Count_Site_$#Wid#$ (
	cid bigint NOT NULL,
	pagein datetime NOT NULL,
	pageout datetime NULL,
	ip bigint NOT NULL,
	ips nvarchar(50) NOT NULL,
	browser int NOT NULL,
	brver nvarchar(100) NOT NULL,
	lang int NOT NULL,
	os int NOT NULL,
	screen int NOT NULL,
	urlCur nvarchar(1000) NOT NULL,
	urlFrom nvarchar(1000) NOT NULL,
	search nvarchar(50) NOT NULL,
	keyword nvarchar(200) NOT NULL,
	isdeal bit NOT NULL,
	newFlg bit NOT NULL,
	currentPageID bigint NOT NULL
)
