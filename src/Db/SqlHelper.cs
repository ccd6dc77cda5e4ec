/*
 * SqlHelperFactory keeps one static connection string and hands out a SqlHelper bound to whatever
 * value it holds at that moment. SqlHelper opens a new SQLite connection for every call and
 * disposes it when the call returns. Dapper opens the closed connection itself and maps result
 * columns to properties by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dapper;
using Microsoft.Data.Sqlite;

namespace Com.Welrivex.Db
{
    /// <summary>
    /// 数据库帮助类工厂
    /// </summary>
    public static class SqlHelperFactory
    {
        /// <summary>
        /// SQLite 连接字符串，默认为程序目录下的数据库文件
        /// </summary>
        public static string ConnectionString { get; set; } = string.Format("Data Source={0}", Path.Combine(AppContext.BaseDirectory, "welrivex.db"));

        /// <summary>
        /// A helper keeps the string it was created with, so changing ConnectionString affects only
        /// helpers created afterwards.
        /// </summary>
        public static SqlHelper Create()
        {
            return new SqlHelper(ConnectionString);
        }
    }

    /// <summary>
    /// SQLite 数据库帮助类，查询结果通过 Dapper 转为实体，参数化传值
    /// </summary>
    public class SqlHelper
    {
        private string _connectionString;

        public SqlHelper(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// 查询列表
        /// </summary>
        public IEnumerable<T> GetList<T>(string sql, object param = null)
        {
            using (var conn = new SqliteConnection(_connectionString))
            {
                // Dapper's Query buffers all rows by default, so the result is complete before the
                // connection is disposed.
                return conn.Query<T>(sql, param);
            }
        }

        /// <summary>
        /// 执行语句，返回影响行数
        /// </summary>
        public int Execute(string sql, object param = null)
        {
            using (var conn = new SqliteConnection(_connectionString))
            {
                return conn.Execute(sql, param);
            }
        }
    }
}
