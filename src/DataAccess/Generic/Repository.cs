/*
 * Generic Entity Framework repository over one entity set of a DraledexEntities context that its
 * caller supplies, here the owning UnitOfWork. Insert, Update and the Delete methods only change
 * tracked state; nothing reaches the database until SaveChanges runs through UnitOfWork.Save.
 * GetAll, Find and GetEntityByExecuteSql return queries that run only when enumerated, so they
 * must be consumed before the context is disposed.
 */
using DataAccess.Model;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace DataAccess.Entities
{
    public class Repository<TEntity> : Interface.IRepository<TEntity> where TEntity : class
    {
        public DraledexEntities context;

        public System.Data.Entity.DbSet<TEntity> dbset;

        public Repository(DraledexEntities context)
        {
            this.context = context;
            dbset = context.Set<TEntity>();
        }

        public void Insert(TEntity entity)
        {
            dbset.Add(entity);
        }

        public void Update(TEntity entity)
        {
            // An Added, Deleted or Unchanged entity is left as it is. A detached or already
            // modified entity is marked Modified, which attaches a detached one and flags all of
            // its properties for update.
            if (context.Entry(entity).State == EntityState.Detached || context.Entry(entity).State == EntityState.Modified)
            {
                context.Entry(entity).State = EntityState.Modified;
            }
        }

        public TEntity GetById(int id)
        {
            // Proxy creation is switched off only for this lookup, so Find returns a plain TEntity
            // instance. It is then set back to true whatever its earlier setting was.
            context.Configuration.ProxyCreationEnabled = false;
            TEntity entity = dbset.Find(id);
            context.Configuration.ProxyCreationEnabled = true;
            return entity;
        }

        public void Delete(TEntity entity)
        {
            context.Entry(entity).State = System.Data.Entity.EntityState.Deleted;
        }


        public void InsertRange(IEnumerable<TEntity> entities)
        {
            this.context.Set<TEntity>().AddRange(entities);
        }

        public void DeleteRange(IEnumerable<TEntity> entities)
        {
            this.context.Set<TEntity>().RemoveRange(entities);
        }

        public void Delete(int Id)
        {
            // For an id with no matching row, Find returns null, and that null is passed on to
            // Delete(TEntity).
            TEntity entity = context.Set<TEntity>().Find(Id);
            Delete(entity);
        }

        public IQueryable<TEntity> GetAll()
        {
            return dbset;
        }

        public IQueryable<TEntity> Find(Expression<Func<TEntity, bool>> predicate)
        {
            return this.context.Set<TEntity>().Where(predicate);
        }

        public IEnumerable<TEntity> GetEntityByExecuteSql(string query, params object[] parameters)
        {
            // The 3600-second timeout is set on the shared context, so it also applies to later
            // commands on the same UnitOfWork.
            this.context.Database.CommandTimeout = 3600;
            return context.Database.SqlQuery<TEntity>(query, parameters);
        }
    }
}
