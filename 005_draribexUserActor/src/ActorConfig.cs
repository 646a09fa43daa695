/*
 * Reads the user-login settings from Actor.config under the server path through one static
 * NormalConfig. The constructor must run before any getter, and each getter returns the raw text
 * of one named setting.
 */
namespace draribex.UserActor {
using draribex.Public.Function;
using draribex.Public.Config;

/// <summary>
///  类 - 配置文件类
/// </summary>
public class ActorConfig {
	/// <summary>
	/// Because this field is static, each new ActorConfig replaces the one NormalConfig shared by
	/// every ActorConfig object.
	/// </summary>
	private static NormalConfig theNormalConfig;
	public ActorConfig() {
		theNormalConfig = new NormalConfig();

		theNormalConfig.confile = ServerMapPath.getServerPath()+"CMSResource\\Config\\Actor.config";
	}
	public string getSignType() {
		return theNormalConfig.getValue("signtype");
	}

	/// <summary>
	/// Converts the signtimeout text with StringToInt. DBWebUserLogin uses the result as the sign
	/// lifetime in minutes.
	/// </summary>
	public int getSignTimeOut() {
		return theNormalConfig.StringToInt(theNormalConfig.getValue("signtimeout"));
	}



	public string getHaveValidateCode() {
		return theNormalConfig.getValue("havevalidatecode");
	}

	public string getIsShowUserReg() {
		return theNormalConfig.getValue("isshowuserreg");
	}

	public string getDefaultUserStat() {
		return theNormalConfig.getValue("defaultuserstat");
	}


}
}
