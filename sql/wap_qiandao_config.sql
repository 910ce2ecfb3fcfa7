create table wap_qiandao_config (
	ID bigint identity(1,1) primary key,
	coin bigint,
	experience bigint,
	face nvarchar(200),
	SigninCap bigint,
	SigninFloor bigint,
	CoinIncrease nvarchar(50),
	ExperienceIncrease nvarchar(50),
	NewSigninTop bigint,
	StarSigninTop bigint,
	FirstSigninCoin bigint,
	FirstSigninExperience bigint,
	ALLFirstSigninCoin bigint,
	ALLFirstSigninExperience bigint,
	ALLCoinIncrease bigint,
	Sitename nvarchar(50),
	Greetings nvarchar(500),
	siteid bigint,
	DLLKEY nvarchar(50),
	hangbiaoshi int
)
go
