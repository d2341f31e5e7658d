/*
 * Declares field role hierarchy access: a full list, approval function and header lookups, user
 * lists by function, role and action, and a call that records a change from an old role to a new
 * one.
 */
using System;
using System.Collections.Generic;
using BusinessObject;

namespace DataAccess.Interface
{
   public  interface IFieldRoleHIERDB
    {
       List<FieldRoleHIERMaster> GetAllFieldRoleHier();
       ApprovalFNCMaster GetByFNCID(int FNC_ID);
       List<UserMaster> GetAllUserList(int Fnc_Id, string FieldRole, string Action);
       /// <summary>
       /// Selected user ids are passed as one string, not a list.
       /// </summary>
       void AddFieldRoleHier(int FncId, string NewFieldRole, string OldFieldRole, string SelectedUserId, string CreatedBy);
       ApprovalHDRMaster GetByFieldRole(int FNC_ID, string FieldRole);
    }
}
