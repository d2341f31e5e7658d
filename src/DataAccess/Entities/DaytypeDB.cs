/*
 * Provides read and write access to day type records and lists active market visit types. Each
 * method opens its own UnitOfWork, converts between entity and business types through the shared
 * mapper, and commits writes with Save before disposal.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Entities
{
    public class DaytypeDB : IDaytypeDB
    {
        static IMapper mapper = MapperSetting.Current.Setting;
        public List<DaytypeMaster> GetAllGetBydaytype()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var daytypeMasterList = unitOfWork.Repository<MST_DAYTYPE>().GetAll().ToList();

                return mapper.Map<List<MST_DAYTYPE>, List<DaytypeMaster>>(daytypeMasterList);
            }
        }

        /// <summary>
        /// Looks up one day type by key through the repository and maps the result.
        /// </summary>
        public DaytypeMaster GetBydaytypeId(int daytype_id)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var daytype = unitOfWork.Repository<MST_DAYTYPE>().GetById(daytype_id);
                return mapper.Map<MST_DAYTYPE, DaytypeMaster>(daytype);
            }
        }

        /// <summary>
        /// Maps the business object to an entity, inserts it, and commits immediately.
        /// </summary>
        public void Insert(DaytypeMaster daytypemaster)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var DaytypeInfo = mapper.Map<MST_DAYTYPE>(daytypemaster);
                unitOfWork.Repository<MST_DAYTYPE>().Insert(DaytypeInfo);
                unitOfWork.Save();
            }
        }

        public void Update(DaytypeMaster daytypemaster)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var DaytypeInfo = mapper.Map<MST_DAYTYPE>(daytypemaster);
                unitOfWork.Repository<MST_DAYTYPE>().Update(DaytypeInfo);
                unitOfWork.Save();
            }
        }

        public List<MarketVisitTypeMaster> GetAllMarketVisitType()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Only rows whose IS_ACTIVE is exactly "Y" are returned. Any other value,
                // including null, excludes the row.
                var marketVisitListDB = unitOfWork.Repository<MST_MARKETVISITTYPE>().GetAll().Where(m=>m.IS_ACTIVE== "Y").ToList();

                return mapper.Map<List<MST_MARKETVISITTYPE>, List<MarketVisitTypeMaster>>(marketVisitListDB);
            }
        }
    }
}
