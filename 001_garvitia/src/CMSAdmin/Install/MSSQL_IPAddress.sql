INSERT INTO draribex_IPAddress (StartIP, EndIP, Country, City) VALUES (167772160, 184549375, N'局域网', N'')
INSERT INTO draribex_IPAddress (StartIP, EndIP, Country, City) VALUES (2130706432, 2147483647, N'本机地址', N'')
INSERT INTO draribex_IPAddress (StartIP, EndIP, Country, City) VALUES (2886729728, 2887778303, N'局域网', N'')
INSERT INTO draribex_IPAddress (StartIP, EndIP, Country, City) VALUES (3232235520, 3232301055, N'局域网', N'')
