/*
 * Reads and writes CM_ACCOUNT rows and converts them to and from AccountMaster objects through one
 * shared AutoMapper instance. Each method opens its own UnitOfWork, works through its CM_ACCOUNT
 * repository, and disposes it before returning, so no database context is kept between calls.
 * AddAccount and UpdateAccount call Save before the unit is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Model;
using BusinessObject;
using AutoMapper;
using DataAccess.Interface;
using DataAccess.Generic;
namespace DataAccess.Entities
{
    public class AccountDB : IAccountDB
    {

        /// <summary>
        /// Static, so every instance and call uses the same mapper, read once when the class is
        /// first used.
        /// </summary>
        private static IMapper mapper = MapperSetting.Current.Setting;
        public List<AccountMaster> GetAllAccount()
        {
            using (var UnitOfWork = new UnitOfWork())
            {
                var Accounts = UnitOfWork.Repository<CM_ACCOUNT>().GetAll().ToList();
                return mapper.Map<List<CM_ACCOUNT>, List<AccountMaster>>(Accounts);
            }
        }
        // For Checking Duplicate Entry Entered by user.
        public bool IsAccountNameAllow(string accountName, int accountId)
        {
            using (var UnitOfWork = new UnitOfWork())
            {
                // Returns true when a different account (another ACCOUNTID) already has this name,
                // so true means a duplicate exists. Passing the edited account's own id lets it
                // keep its unchanged name.
                var account = UnitOfWork.Repository<CM_ACCOUNT>().GetAll().Where(m => m.ACCOUNTNAME == accountName && m.ACCOUNTID != accountId).FirstOrDefault();
                bool result = false;
                if (account != null)
                {
                    result = true;
                }
                return result;
            }
        }
        public List<AccountMaster> GetAllAccountByStatus(string status)
        {
            using (var UnitOfWork = new UnitOfWork())
            {
                // A null or empty status makes the filter compare ISACTIVE with itself, so all
                // accounts are returned. Otherwise only rows whose ISACTIVE equals status are
                // returned.
                var Accounts = UnitOfWork.Repository<CM_ACCOUNT>().GetAll().Where(m=>m.ISACTIVE == (String.IsNullOrEmpty(status)?m.ISACTIVE:status)).ToList();
                return mapper.Map<List<CM_ACCOUNT>, List<AccountMaster>>(Accounts);
            }
        }
        // For Adding New Account.
        public void AddAccount(AccountMaster AccountMaster)
        {
            using (var UnitOfWork = new UnitOfWork())
            {
                var entity = mapper.Map<CM_ACCOUNT>(AccountMaster);
                UnitOfWork.Repository<CM_ACCOUNT>().Insert(entity);
                UnitOfWork.Save();
            }
        }
        // For Updating Old Account Details.
        public void UpdateAccount(AccountMaster AccountMaster)
        {
            using (var UnitOfWork = new UnitOfWork())
            {
                var entity = mapper.Map<CM_ACCOUNT>(AccountMaster);
                UnitOfWork.Repository<CM_ACCOUNT>().Update(entity);
                UnitOfWork.Save();
            }
        }
        // For Get Account Id Wise Account Details.
        public AccountMaster GetByAccountId(int AccountId)
        {
            using (var UnitOfWork = new UnitOfWork())
            {
                var account = UnitOfWork.Repository<CM_ACCOUNT>().GetById(AccountId);
                return mapper.Map<AccountMaster>(account);
            }
        }
    }
}
