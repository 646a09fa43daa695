using PubConfig = draribex.Public.Config;
using sLog = draribex.Public.Log;

namespace draribex.InternetMonitor.Config
{
	public class UpdateConfig
	{
		/// <summary>
		/// Static and replaced by every constructor call, so all instances share the most recently
		/// built config.
		/// </summary>
		static PubConfig.NormalConfig theNormalConfig;

		public UpdateConfig()
		{
			theNormalConfig = new PubConfig.NormalConfig();
			// Reads update.config from the config folder under the current path.
			theNormalConfig.confile = PubConfig.ServerMapPath.getCurrentPath() + PubConfig.ServerMapPath.ConfigFilePath + "\\update.config";
		}

		/// <summary>
		/// 读取 系统配置更新配置
		/// </summary>
		/// <returns></returns>
		public string getSystemConfig()
		{
			// Returns the stored flag text; the setters below only ever write "false".
			return theNormalConfig.getValue("systemconfig");
		}
		/// <summary>
		/// 读取 模版配置更新配置
		/// </summary>
		/// <returns></returns>
		public string getTemplateConfig()
		{
			return theNormalConfig.getValue("templateconfig");
		}
		/// <summary>
		/// 读取 路由线路配置更新配置
		/// </summary>
		/// <returns></returns>
		public string getServerLine()
		{
			return theNormalConfig.getValue("serverline");
		}

		/// <summary>
		/// 设置 系统配置更新配置
		/// </summary>
		public void setSystemConfig()
		{
			// Clears the flag to "false" after a change has been handled, so the change is not
			// picked up again.
			theNormalConfig.setValue("systemconfig", "false");
		}
		/// <summary>
		/// 设置 模版配置更新配置
		/// </summary>
		public void setTemplateConfig()
		{
			theNormalConfig.setValue("templateconfig", "false");
		}
		/// <summary>
		/// 设置 路由线路配置更新配置
		/// </summary>
		public void setServerLine()
		{
			theNormalConfig.setValue("serverline", "false");
		}

	}
}
