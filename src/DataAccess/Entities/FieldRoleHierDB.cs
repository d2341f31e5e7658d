/*
 * Gives access to approval-level data through one write that goes through a stored procedure,
 * reads of the approval function and header entities, and two stored-procedure result sets. Each
 * method opens and disposes its own unit of work. Entity reads are mapped to business objects with
 * the shared AutoMapper instance. The stored-procedure reads are loaded straight into business
 * types and returned without mapping.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using DataAccess.Model;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

namespace DataAccess.Entities
{
    public class FieldRoleHierDB : IFieldRoleHIERDB
    {
        private static IMapper mapper = MapperSetting.Current.Setting;

        #region Field/Option

        /// <summary>
        /// Function to Add Field/Option level
        /// </summary>
        /// <param name="FncId"></param>
        /// <param name="NewFieldRole"></param>
        /// <param name="OldFieldRole"></param>
        /// <param name="SelectedUserId"></param>
        /// <param name="CreatedBy"></param>
        public void AddFieldRoleHier(int FncId, string NewFieldRole, string OldFieldRole, string SelectedUserId, string CreatedBy)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // USP_APPROVALLEVEL_UPDATE makes the whole change with positional parameters, so
                // their order in the SQL text must match the procedure's. The string the call
                // returns is discarded, and no Save is called.
                uow.ExecuteSqlForStringReturn("USP_APPROVALLEVEL_UPDATE @FNCID, @OLDFIELDROLE, @NEWFIELDROLE, @UERID, @CREATEDBY",
                                    new object[] { new SqlParameter("@FNCID", FncId)
                                                , new SqlParameter("@OLDFIELDROLE", OldFieldRole)
                                                , new SqlParameter("@NEWFIELDROLE", NewFieldRole)
                                               , new SqlParameter("@UERID", SelectedUserId)
                                                , new SqlParameter("@CREATEDBY", CreatedBy)  });
            }
        }

        /// <summary>
        /// Function to Get By FNCID
        /// </summary>
        /// <param name="FNC_ID"></param>
        /// <returns></returns>
        public ApprovalFNCMaster GetByFNCID(int FNC_ID)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                var fieldrole = uow.Repository<MST_APPROVAL_FNC>().GetById(FNC_ID);
                return mapper.Map<MST_APPROVAL_FNC, ApprovalFNCMaster>(fieldrole);
            }
        }

        /// <summary>
        /// Function to Get by Fiedrole
        /// </summary>
        /// <param name="FNC_ID"></param>
        /// <param name="FieldRole"></param>
        /// <returns></returns>
        public ApprovalHDRMaster GetByFieldRole(int FNC_ID, string FieldRole)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // This takes the first header for this function id and field role. If several
                // match, nothing here fixes which one comes first.
                MST_APPROVAL_HDR fieldrole = uow.Repository<MST_APPROVAL_HDR>().GetAll().Where(m => m.FNC_ID == FNC_ID && m.FIELD_ROLE == FieldRole).FirstOrDefault();
                return mapper.Map<MST_APPROVAL_HDR, ApprovalHDRMaster>(fieldrole);
            }
        }
        #endregion
        /// <summary>
        /// Function to Get Approval level Hierarchy
        /// </summary>
        /// <returns></returns>
        public List<BusinessObject.FieldRoleHIERMaster> GetAllFieldRoleHier()
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // The repository is typed on the business object itself, so rows from
                // USP_GETALLAPPROVALHIERLIST come back already as FieldRoleHIERMaster and skip the
                // mapper.
                var lst = uow.Repository<FieldRoleHIERMaster>().GetEntityByExecuteSql("USP_GETALLAPPROVALHIERLIST").ToList();
                return lst;
            }
        }

        /// <summary>
        /// Function to Get all the User Details
        /// </summary>
        /// <param name="Fnc_Id"></param>
        /// <param name="FieldRole"></param>
        /// <param name="Action"></param>
        /// <returns></returns>
        public List<UserMaster> GetAllUserList(int Fnc_Id, string FieldRole, string Action)
        {
            using (IUnitOfWork uow = new UnitOfWork())
            {
                // Fnc_Id, FieldRole and Action are bound as @FNC_ID, @FIELDROLE and @ACTION.
                // Result rows are read directly into UserMaster, and ToList runs the procedure
                // before the unit of work is disposed.
                var lst = uow.Repository<BusinessObject.UserMaster>().GetEntityByExecuteSql("USP_GETUSERBYFNCID @FNC_ID,@FIELDROLE,@ACTION"
                    , new object[] { new SqlParameter("@FNC_ID", Fnc_Id), new SqlParameter("@FIELDROLE", FieldRole), new SqlParameter("@ACTION", Action) }).ToList();
                return lst;
            }
        }
    }
}
