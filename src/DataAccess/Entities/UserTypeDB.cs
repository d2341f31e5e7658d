/*
 * Stores and lists user types (ADM_USER_TYPE rows), mapping between the entity and UserTypeMaster
 * with a shared static mapper. Each method opens and disposes its own UnitOfWork.
 */
using System.Linq;
using System.Collections.Generic;
using AutoMapper;
using DataAccess.Interface;

namespace DataAccess.Entities
{
    public class UserTypeDB : IUserTypeDB
    {
        static IMapper mapper = DataAccess.Generic.MapperSetting.Current.Setting;

        #region '---------------- Insert ---------------'
        public void AddUserType(BusinessObject.UserTypeMaster usertype)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // The mapped type is inserted and saved in one call, so each AddUserType writes at
                // once.
                Model.ADM_USER_TYPE model = mapper.Map<BusinessObject.UserTypeMaster, Model.ADM_USER_TYPE>(usertype);
                unitOfWork.Repository<Model.ADM_USER_TYPE>().Insert(model);
                unitOfWork.Save();
            }
        }
        #endregion

        #region '---------------- GetAll ---------------'
        public List<BusinessObject.UserTypeMaster> GetAllUserType()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // The full table is read with ToList before mapping, while the unit of work is
                // still open.
                var entity = unitOfWork.Repository<Model.ADM_USER_TYPE>().GetAll().ToList();
                return mapper.Map<List<Model.ADM_USER_TYPE>, List<BusinessObject.UserTypeMaster>>(entity);
            }
        }
        #endregion

        #region '---------------- GetAllUserTypeByStatus ---------------'
        public List<BusinessObject.UserTypeMaster> GetAllUserTypeByStatus(string status)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // A null or empty status compares each row's ISACTIVE with itself instead of with
                // a value. A status such as "Y" returns only user types whose ISACTIVE equals it.
                var entity = unitOfWork.Repository<Model.ADM_USER_TYPE>().GetAll().Where(m => m.ISACTIVE == ((string.IsNullOrEmpty(status)) ? m.ISACTIVE : status)).ToList();
                return mapper.Map<List<Model.ADM_USER_TYPE>, List<BusinessObject.UserTypeMaster>>(entity);
            }
        }
        #endregion
    }
}
