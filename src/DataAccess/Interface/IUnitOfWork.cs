/*
 * Declares a unit of work that hands out a repository per entity class and offers a Save call. It
 * also offers raw SQL helpers that return a row count, a DataTable, a DataSet or a string
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DataAccess.Interface
{
    public interface IUnitOfWork : IDisposable
    {
        void Dispose();

        void Save();

        /// <summary>
        /// Exposes the Dispose(bool) overload publicly, beside the parameterless Dispose from
        /// IDisposable.
        /// </summary>
        void Dispose(bool disposing);

        IRepository<T> Repository<T>() where T : class;

        #region Procedure Data

        int ExecuteSql(string query, params object[] parameters);

        DataTable GetDataTableByExecuteSql(string query, params object[] parameters);

        /// <summary>
        /// Takes a stored procedure name as its first argument, while the other helpers take a
        /// query string.
        /// </summary>
        DataSet GetDataSetByExecuteSql(string storedProcedureName, params object[] parameters);

        Dictionary<string, string> ExecuteSqlForStringReturn(string query, params object[] parameters);

        #endregion //Procedure Data
    }
}
