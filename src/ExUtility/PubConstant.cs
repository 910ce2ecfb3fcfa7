using System.Configuration;
namespace BralaRia.ClassManager.ExUtility
{
	/// <summary>
	/// 数据库连接字符串
	/// </summary>
	public static class PubConstant
	{
		/// <summary>
		/// 得到配置文件 connectionStrings 中以实例名命名的连接字符串
		/// </summary>
		public static string GetConnectionString(string InstanceName)
		{
			return ConfigurationManager.ConnectionStrings[InstanceName].ConnectionString;
		}
	}
}
