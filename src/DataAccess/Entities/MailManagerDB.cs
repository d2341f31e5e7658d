/*
 * Reads SMS and mail queue rows with a given status and writes a new status back onto a batch of
 * them. Each method runs in its own unit of work.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace DataAccess.Entities
{
    public class MailManagerDB : IMailManagerDB
    {
        static IMapper mapper = MapperSetting.Current.Setting;
        public List<SmsMailMaster> GetAllSmsMailByStatus(string status)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {
                var items = unitWork.Repository<CM_SMSMAIL_MAIL>().GetAll().Where(m => m.MAILSTATUS == status).ToList();
                // Only MAILSTATUS is filtered, with an exact match.
                return mapper.Map<List<SmsMailMaster>>(items);

            }
        }

        public void UpdateSentMailStatus(List<SmsMailMaster> smsMailMasters, string status)
        {
            using (IUnitOfWork unitWork = new UnitOfWork())
            {
                // The business objects are mapped back to entities, and each one gets the new
                // status and is marked for update.
                foreach(var item in mapper.Map<List<CM_SMSMAIL_MAIL>>(smsMailMasters))
                {
                    item.MAILSTATUS = status;
                    unitWork.Repository<CM_SMSMAIL_MAIL>().Update(item);
                }
                // One Save commits the whole batch together.
                unitWork.Save();

            }
        }

    }
}
