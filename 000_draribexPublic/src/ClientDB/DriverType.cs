/*
 * Supplies the ADO.NET provider factory that DBAgent uses to create connections, commands and
 * parameters, one subclass per driver.
 */
namespace draribex.Public.ClientDB
{
    using System.Configuration;
    using System.Data.Common;

    /// <summary>
    /// 驱动类型：提供ADO.NET的数据提供者
    /// </summary>
    public abstract class DriverType
    {
        public abstract DbProviderFactory Factory { get; }
    }

    /// <summary>
    /// SQL Server驱动，提供者名取自appSettings的sqlclient，缺省为System.Data.SqlClient
    /// </summary>
    public class SQLDriverType : DriverType
    {
        public override DbProviderFactory Factory
        {
            get
            {
                // The setting is read each time the factory is requested, so a changed value
                // applies to the next command or connection; an unregistered provider name makes
                // GetFactory throw.
                string tName = ConfigurationManager.AppSettings["sqlclient"];
                return DbProviderFactories.GetFactory(string.IsNullOrEmpty(tName) ? "System.Data.SqlClient" : tName);
            }
        }
    }

    /// <summary>
    /// OleDb驱动(Access)
    /// </summary>
    public class OLEDriverType : DriverType
    {
        public override DbProviderFactory Factory
        {
            get { return System.Data.OleDb.OleDbFactory.Instance; }
        }
    }
}
