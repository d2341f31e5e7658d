/*
 * Declares storage and lookups for party groups: a header type PartyGroupHdrMaster with detail
 * rows PartyGroupDtlMaster.
 */
using BusinessObject;
using System;
using System.Collections.Generic;

namespace DataAccess.Interface
{
    public interface IPartyGroupDB
    {
        /// <summary>
        /// Insert and Update return a string rather than void, so each write hands a result value
        /// back to the caller.
        /// </summary>
        string Insert(PartyGroupHdrMaster partyGroupmaster);

        string Update(PartyGroupHdrMaster partyGroupmaster);

        List<PartyGroupHdrMaster> GetPartyGroupList();

        PartyGroupHdrMaster GetPartyGroupById(Nullable<int> GroupID);

        /// <summary>
        /// Both ids are nullable ints, so a caller may pass null for either one.
        /// </summary>
        List<PartyGroupDtlMaster> GetPartiesOfPartyGrp(Nullable<int> GroupID, Nullable<int> plantId);

        List<PartyGroupDtlMaster> GetAllDealerDTLAreaByFilterid(int TypeId, string PageName, string data, int userid);

        bool IsPartyGrpExist(string PartyGrpName);

        List<PartyGroupHdrMaster> GetAllExistingPartyGroupList(int PartyGrpHDR_ID);

        List<PartyGroupDtlMaster> GetAllPartyDTLByFilterid(int TypeId, string PageName, string data, int userid);
    }
}
