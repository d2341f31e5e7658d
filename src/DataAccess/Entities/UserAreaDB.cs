/*
 * Reads and writes user-to-area assignments (ADM_USER_AREA rows), turning entity rows into
 * UserAreaMaster business objects through a shared AutoMapper instance. Every method opens its own
 * UnitOfWork in a using block and finishes its work inside it, so no connection or tracked entity
 * is kept between calls. Query results are materialized with ToList before that block ends. Writes
 * go two ways: Insert hands the work to a stored procedure, while RemoveUserArea maps the object
 * and saves it through the generic repository. The two filter methods call the same geography
 * procedure and differ only in the type each row is read into.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using AutoMapper;
using DataAccess.Interface;

namespace DataAccess.Entities
{
    public class UserAreaDB : IUserAreaDB
    {
        /// <summary>
        /// Static, so every instance shares one mapper, read once from
        /// MapperSetting.Current.Setting when the type initializes.
        /// </summary>
        static IMapper mapper = DataAccess.Generic.MapperSetting.Current.Setting;

        #region '---------------- Insert ---------------'
        public void Insert(BusinessObject.UserAreaMaster userareamaster)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // The procedure receives the city ids as the single string CityIdString plus the
                // user id. No Save call follows, so this write rests on ExecuteSql alone.
                unitOfWork.ExecuteSql("USP_USERAREA_INSERTUPDATE @CITYID, @USERID",
                                             new SqlParameter("@CITYID", userareamaster.CityIdString),
                                             new SqlParameter("@USERID", userareamaster.USER_ID)
                                            );
            }
        }

        public void RemoveUserArea(BusinessObject.UserAreaMaster userAreaMaster)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                Model.ADM_USER_AREA mapped = mapper.Map<BusinessObject.UserAreaMaster, Model.ADM_USER_AREA>(userAreaMaster);
                // The mapped row is written back with Update rather than removed, so the row ends
                // up holding whatever values the caller placed on the business object.
                unitOfWork.Repository<Model.ADM_USER_AREA>().Update(mapped);
                unitOfWork.Save();
            }
        }
        #endregion

        #region '---------------- GetByUserAreaId ---------------'
        public BusinessObject.UserAreaMaster GetByUserAreaId(int UserAreaId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var entity = unitOfWork.Repository<Model.ADM_USER_AREA>().GetById(UserAreaId);
                return mapper.Map<Model.ADM_USER_AREA, BusinessObject.UserAreaMaster>(entity);
            }
        }
        #endregion

        #region '---------------- GetAll ---------------'
        public List<BusinessObject.UserAreaMaster> GetAllUserArea()
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var entities = unitOfWork.Repository<Model.ADM_USER_AREA>().GetAll().ToList();
                return mapper.Map<List<Model.ADM_USER_AREA>, List<BusinessObject.UserAreaMaster>>(entities);
            }
        }

        public List<BusinessObject.UserAreaMaster> GetAllUserAreaByUserId(System.Nullable<int> User_Id)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Only rows whose ISACTIVE is exactly "Y" are returned; for example, a user with
                // one "Y" row and one "N" row gets back one item.
                var entities = unitOfWork.Repository<Model.ADM_USER_AREA>().GetAll().Where(m => m.USER_ID == User_Id && m.ISACTIVE == "Y").ToList();
                return mapper.Map<List<Model.ADM_USER_AREA>, List<BusinessObject.UserAreaMaster>>(entities);
            }
        }

        public bool IsUserAreaExist(int User_Id, int City_Id)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // True only if an active ("Y") row pairs this user with this city.
                var entity = unitOfWork.Repository<Model.ADM_USER_AREA>().GetAll().Where(m => m.USER_ID == User_Id && m.CITY_ID == City_Id && m.ISACTIVE == "Y").FirstOrDefault();
                return entity != null;
            }
        }

        public List<BusinessObject.Common_UserArea> GetAllUserAreaByFilterid(int TypeId, string PageName, string data, int userId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Rows come straight from the procedure as Common_UserArea objects, with no mapper
                // step.
                return unitOfWork.Repository<BusinessObject.Common_UserArea>().GetEntityByExecuteSql("USP_GETGEOGRAPHYBYAREAFITER @AREATYPE,@DATAFOR,@AREAID,@USERID",
                    new SqlParameter("@AREATYPE", TypeId),
                    new SqlParameter("@DATAFOR", PageName),
                    new SqlParameter("@AREAID", data),
                    new SqlParameter("@USERID", userId)).ToList();


            }
        }
        public List<BusinessObject.UserAreaMaster> GetAllUserDTLAreaByFilterid(int TypeId, string PageName, string data, int userid)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Same procedure and parameters as GetAllUserAreaByFilterid, but the rows are read
                // into UserAreaMaster instead of Common_UserArea. The string data goes in as
                // @AREAID.
                return unitOfWork.Repository<BusinessObject.UserAreaMaster>().GetEntityByExecuteSql("USP_GETGEOGRAPHYBYAREAFITER @AREATYPE,@DATAFOR,@AREAID,@USERID",
                    new SqlParameter("@AREATYPE", TypeId),
                    new SqlParameter("@DATAFOR", PageName),
                    new SqlParameter("@AREAID", data),
                    new SqlParameter("@USERID", userid)).ToList();
            }
        }
        #endregion
    }
}
