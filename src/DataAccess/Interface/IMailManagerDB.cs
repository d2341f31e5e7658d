/*
 * Declares mail queue access: reading SmsMailMaster rows by status and updating the status of a
 * given list.
 */
using System.Collections.Generic;
using BusinessObject;
namespace DataAccess.Interface
{
    public interface IMailManagerDB
    {
        List<SmsMailMaster> GetAllSmsMailByStatus(string status);
        void UpdateSentMailStatus(List<SmsMailMaster> smsMailMasters, string status);
    }
}
