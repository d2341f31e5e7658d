/*
 * Declares day type insert, update, lookup by id and full list, plus a list of market visit types.
 */
using System.Collections.Generic;
using BusinessObject;
namespace DataAccess.Interface
{
   public interface IDaytypeDB
    {
        void Insert(DaytypeMaster daytypemaster);
       void Update(DaytypeMaster daytypemaster);
       DaytypeMaster GetBydaytypeId(int daytype_id);
       List<DaytypeMaster> GetAllGetBydaytype();
       List<MarketVisitTypeMaster> GetAllMarketVisitType();
    }
}
