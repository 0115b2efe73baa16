// Stand-in adapter for System.Data.SQLite.EF6 on System.Data.SQLite 2.0.4: builds the manifest without
// its constructor (which calls what 2.0.4 lacks); last_rows_affected() becomes changes().
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Infrastructure.Interception;
using System.Reflection;

namespace MvcApplication2.Models
{
    public class SQLiteConfiguration : DbConfiguration
    {
        public SQLiteConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", System.Data.SQLite.SQLiteFactory.Instance);
            SetProviderServices("System.Data.SQLite", new SQLiteServices());
            AddInterceptor(new SQLiteServices.Changes());
        }
    }

    class SQLiteServices : DbProviderServices
    {
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
        static readonly DbProviderServices real = (DbProviderServices)((IServiceProvider)
            System.Data.SQLite.EF6.SQLiteProviderFactory.Instance).GetService(typeof(DbProviderServices));

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest manifest, DbCommandTree tree) =>
            real.CreateCommandDefinition(manifest, tree);

        protected override string GetDbProviderManifestToken(DbConnection connection) => real.GetProviderManifestToken(connection);

        protected override DbProviderManifest GetDbProviderManifest(string token)
        {
            Type type = real.GetType().Assembly.GetType("System.Data.SQLite.EF6.SQLiteProviderManifest");
            object manifest = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(type);
            typeof(DbXmlEnabledProviderManifest).GetConstructor(Hidden, null, new[] { typeof(System.Xml.XmlReader) }, null)
                .Invoke(manifest, new[] { type.GetMethod("GetProviderManifest", Hidden).Invoke(null, null) });
            type.GetMethod("SetFromOptions", Hidden).Invoke(manifest, new object[] { null });
            return (DbProviderManifest)manifest;
        }

        public class Changes : DbCommandInterceptor
        {
            /// <summary>
            /// Only reader commands are rewritten. The base DbCommandInterceptor does nothing for
            /// non-query and scalar commands, so last_rows_affected() sent through those keeps its
            /// text.
            /// </summary>
            public override void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> context)
            {
                command.CommandText = command.CommandText.Replace("last_rows_affected()", "changes()");
            }
        }
    }
}
