/*
 * Gives each test its own SQLite file built from schema.sql and points the static database
 * settings at it.
 */
using System;
using System.IO;
using Com.Welrivex.Db;
using Xunit;

// 数据库连接与控制器替身是静态的，测试逐个运行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Com.Welrivex.Tests
{
    /// <summary>
    /// 每个测试使用一个由 schema.sql 新建的 SQLite 文件
    /// </summary>
    public static class TestDb
    {
        public static SqlHelper Fresh()
        {
            // A new Guid names each file, so no test sees rows left by another.
            string file = Path.Combine(Path.GetTempPath(), string.Format("welrivex-test-{0}.db", Guid.NewGuid()));
            // Must be set before Create and before any QueryService call, since both read this
            // static string.
            SqlHelperFactory.ConnectionString = string.Format("Data Source={0}", file);
            // Resets the position a previous test may have switched to the up table.
            SysParam.SysPosition = EmSysPosition.UnderPosition;
            var helper = SqlHelperFactory.Create();
            helper.Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Db", "schema.sql")));
            return helper;
        }
    }
}
