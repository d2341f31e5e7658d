/*
 * Declares the account data operations: listing all accounts or those with a given status,
 * fetching one account by id, adding or updating an account, and checking whether an account name
 * is allowed.
 */
using System.Collections.Generic;
using BusinessObject;

namespace DataAccess.Interface
{
    public interface IAccountDB
    {
        List<AccountMaster> GetAllAccount();

        void AddAccount(AccountMaster AccountMaster);

        void UpdateAccount(AccountMaster AccountMaster);

        bool IsAccountNameAllow(string accountName, int accountId);

        AccountMaster GetByAccountId(int AccountId);

        List<AccountMaster> GetAllAccountByStatus(string status);
    }
}
