/*
 * Owns one DraledexEntities context for its lifetime and hands out repositories that all share it,
 * so changes made through several repositories are committed together by one Save. Repositories
 * are created on first request and cached per entity type. ExecuteSql and
 * ExecuteSqlForStringReturn run raw SQL through the context's Database API, while the DataTable
 * and DataSet helpers run stored procedures directly on the context's connection. Callers create
 * it in a using block, and Dispose releases the context.
 */
using DataAccess.Interface;
using DataAccess.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Validation;
using System.Data.SqlClient;


namespace DataAccess.Entities
{
    /// <summary>
    /// UnitOfWork class
    /// </summary>
    public class UnitOfWork : IUnitOfWork
    {
        #region private variables

        /// <summary>
        /// Instance of DraledexEntities
        /// </summary>
        private DraledexEntities _context;

        /// <summary>
        /// Set by Dispose(bool) so that the context is disposed at most once.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Holds the repository instances, keyed by the entity type's simple Name without its
        /// namespace. It is created lazily on the first Repository&lt;T&gt; call.
        /// </summary>
        private Hashtable _repositories;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public UnitOfWork()
        {
            // Each UnitOfWork gets its own context, so separate instances never share tracked
            // entities.
            _context = new DraledexEntities();
        }

        /// <summary>
        /// Disposes database context.
        /// </summary>
        /// <filterpriority>2</filterpriority>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Method to save database context.
        /// </summary>
        public void Save()
        {
            try
            {
                // Writes all pending inserts, updates and deletes from every repository of this
                // unit in one SaveChanges call.
                _context.SaveChanges();
            }
            catch (DbEntityValidationException exception)
            {
                foreach (var errors in exception.EntityValidationErrors)
                {
                    foreach (var error in errors.ValidationErrors)
                    {
                    }
                }
                // A bare throw rethrows the original validation exception with its stack trace
                // intact.
                throw;
            }
        }

        /// <summary>
        /// Method to dispose connection
        /// </summary>
        /// <param name="disposing"></param>
        public virtual void Dispose(bool disposing)
        {
            // The context is disposed only when the first call passes disposing as true. Every
            // call sets _disposed, so later calls do nothing.
            if (!this._disposed)
            {
                if (disposing)
                {
                    this._context.Dispose();
                }
            }
            this._disposed = true;
        }

        /// <summary>
        /// Returns IRepository instance.
        /// </summary>
        /// <typeparam name="T">class</typeparam>
        /// <returns>IRepository: Interface</returns>
        public IRepository<T> Repository<T>() where T : class
        {
            if (this._repositories == null)
            {
                this._repositories = new Hashtable();
            }

            var type = typeof(T).Name;

            // Only the first request for a type name builds a repository. Every later call for the
            // same name returns the cached one; for example, two calls to
            // Repository<TRAVEL_ATTECHMENT>() give the same instance.
            if (!this._repositories.ContainsKey(type))
            {
                var repositoryType = typeof(Repository<>);

                // Activator builds a closed Repository<T> and passes this unit's context to its
                // constructor, so every repository tracks its entities in the same context.
                var repositoryInstance =
                    Activator.CreateInstance(repositoryType.MakeGenericType(typeof(T)), this._context);

                this._repositories.Add(type, repositoryInstance);
            }

            return (IRepository<T>)this._repositories[type];
        }

        #region ExecuteSql

        /// <summary>
        /// Method to execute sql commands.
        /// </summary>
        /// <param name="query">string</param>
        /// <param name="parameters">object[]</param>
        /// <returns>integer</returns>
        public int ExecuteSql(string query, params object[] parameters)
        {
            // Returns the affected row count reported by ExecuteSqlCommand.
            this._context.Database.CommandTimeout = 3600;
            return _context.Database.ExecuteSqlCommand(query, parameters);
        }

        public Dictionary<string, string> ExecuteSqlForStringReturn(string query, params object[] parameters)
        {
            this._context.Database.CommandTimeout = 3600;
            _context.Database.ExecuteSqlCommand(query, parameters);
            Dictionary<string, string> opMessage = new Dictionary<string, string>();
            for (int i = 0; i < parameters.Length; i++)
            {
                SqlParameter sqlParameter = (SqlParameter)parameters[i];
                // Output values are read only after ExecuteSqlCommand has returned, because
                // SqlClient fills them in when the command completes.
                if (sqlParameter.Direction == ParameterDirection.Output)
                {
                    opMessage.Add(sqlParameter.ParameterName, sqlParameter.Value.ToString());
                }
            }

            return opMessage;
        }

        /// <summary>
        /// Method to execute sql commands and returns DataTable
        /// </summary>
        /// <param name="storedProcedureName">string</param>
        /// <param name="parameters">object[]</param>
        /// <returns>DataTable</returns>
        public DataTable GetDataTableByExecuteSql(string storedProcedureName, params object[] parameters)
        {
            // Uses the context's connection directly and records its state first. A connection
            // that was already open stays open, and one opened here is closed in the finally
            // block.
            DataTable dataTable = new DataTable();

            DbConnection connection = this._context.Database.Connection;
            ConnectionState state = connection.State;

            try
            {
                if (state != ConnectionState.Open)
                {
                    connection.Open();
                }

                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = storedProcedureName;
                    // With CommandType.StoredProcedure, storedProcedureName holds only the
                    // procedure name. Parameters are bound from the command's Parameters
                    // collection, not from the text.
                    command.CommandType = System.Data.CommandType.StoredProcedure;

                    foreach (object item in parameters)
                    {
                        // Each item must be a parameter object of the connection's provider,
                        // because Add accepts any object but the provider's collection requires
                        // its own parameter type.
                        command.Parameters.Add(item);
                    }

                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        dataTable.Load(reader);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (state != ConnectionState.Open)
                {
                    connection.Close();
                }
            }

            return dataTable;
        }

        /// <summary>
        /// Method to execute sql commands and returns DataSet
        /// </summary>
        /// <param name="storedProcedureName">string</param>
        /// <param name="parameters">object[]</param>
        /// <returns></returns>
        public DataSet GetDataSetByExecuteSql(string storedProcedureName, params object[] parameters)
        {
            DbConnection connection = this._context.Database.Connection;
            ConnectionState state = connection.State;

            DataSet dataSet = new DataSet();

            try
            {
                if (state != ConnectionState.Open)
                {
                    connection.Open();
                }

                using (DbCommand command = connection.CreateCommand())
                {
                    // If the SqlCommandTimeOut setting is missing, it reads as null, which
                    // Convert.ToInt32 turns into 0. A non-numeric value throws FormatException.
                    command.CommandTimeout = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["SqlCommandTimeOut"]);
                    command.CommandText = storedProcedureName;
                    command.CommandType = System.Data.CommandType.StoredProcedure;

                    foreach (object item in parameters)
                    {
                        command.Parameters.Add(item);
                    }

                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        // DataTable.Load reads one result set, moves the reader on to the next,
                        // and closes the reader after the last one. The loop therefore adds one
                        // table per result set; for example, a procedure with three SELECTs yields
                        // three tables.
                        do
                        {
                            DataTable table = new DataTable();
                            table.Load(reader);
                            dataSet.Tables.Add(table);
                        }
                        while (reader.IsClosed == false);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (state != ConnectionState.Open)
                {
                    connection.Close();
                }
            }

            return dataSet;
        }
        #endregion
    }
}
