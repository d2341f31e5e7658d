/*
 * Declares a generic repository over an entity type. It offers single and batch inserts and
 * deletes, and lookup by int id. Queries come back as IQueryable, so callers can add filters
 * before the query executes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DataAccess.Interface
{
    public interface IRepository<TEntity>
    {
        void Insert(TEntity entity);

        void Update(TEntity entity);

        TEntity GetById(int id);

        void Delete(TEntity entity);

        void InsertRange(IEnumerable<TEntity> entities);

        void DeleteRange(IEnumerable<TEntity> entities);

        /// <summary>
        /// Deletes by int id, as an overload beside Delete(TEntity).
        /// </summary>
        void Delete(int Id);

        IQueryable<TEntity> GetAll();

        IQueryable<TEntity> Find(Expression<System.Func<TEntity, bool>> predicate);

        /// <summary>
        /// Runs a raw query string with positional parameters and returns entities as IEnumerable
        /// rather than IQueryable.
        /// </summary>
        IEnumerable<TEntity> GetEntityByExecuteSql(string query, params object[] parameters);
    }
}
