/*
 * Reads and writes party groups: a header row in PARTY_GROUP_HDR, plus member rows in
 * PARTY_GROUP_DTL that each hold a party id. It converts between business objects and entity
 * models through the shared AutoMapper instance. Every method opens its own unit of work in a
 * using block, so no tracked entity is shared between calls. Insert and Update write the header
 * first, then build the detail rows from the header's string list of party ids. Reads either query
 * the repositories with LINQ, joining to ADM_DEALER for plant filtering, or run a stored procedure
 * whose rows come back already typed as detail objects.
 */
using AutoMapper;
using BusinessObject;
using DataAccess.Generic;
using DataAccess.Interface;
using Model = DataAccess.Model;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Configuration;
using System.Linq.Expressions;
using System.Data.SqlClient;
using System.Transactions;

namespace DataAccess.Entities
{
    public class PartyGroupDB : IPartyGroupDB
    {
        /// <summary>
        /// Static, so one mapper is taken from MapperSetting.Current.Setting for the type and used
        /// by every instance and call.
        /// </summary>
        private static IMapper mapper = MapperSetting.Current.Setting;
        /// <summary>
        /// Saves the header, then adds one detail row per id in PartyGrpDTL_IDs that points at that
        /// header; the id list must not be null, since foreach over null throws. Returns the code
        /// from the input object, not a value read back after saving.
        /// </summary>
        public string Insert(PartyGroupHdrMaster partyGroupmaster)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                Model.PARTY_GROUP_HDR objpart = mapper.Map<PartyGroupHdrMaster, Model.PARTY_GROUP_HDR>(partyGroupmaster);
                unitOfWork.Repository<Model.PARTY_GROUP_HDR>().Insert(objpart);
                unitOfWork.Save();
                // Read from the mapped entity only after the header has been saved, and each
                // detail row below stores this value as its PARTYGRPHDR_ID.
                int partygroupHdrId = objpart.PARTYGRPHDR_ID;


                foreach (string data in partyGroupmaster.PartyGrpDTL_IDs)
                {
                    PartyGroupDtlMaster partygroupdtlmodel = new PartyGroupDtlMaster();
                    partygroupdtlmodel.PARTYGRPHDR_ID = partygroupHdrId;
                    // Convert.ToInt32 on a string: "42" gives 42, null gives 0, and text that is
                    // not an integer throws FormatException (OverflowException beyond the int
                    // range).
                    partygroupdtlmodel.PARTY_ID = Convert.ToInt32(data);
                    Model.PARTY_GROUP_DTL partydtlmaster = mapper.Map<PartyGroupDtlMaster, Model.PARTY_GROUP_DTL>(partygroupdtlmodel);
                    unitOfWork.Repository<Model.PARTY_GROUP_DTL>().Insert(partydtlmaster);
                    unitOfWork.Save();
                }

                return partyGroupmaster.PARTYGRPCODE;
            }
        }
        /// <summary>
        /// Replaces the header with the mapped input, then rebuilds the member list by deleting
        /// this header's existing detail rows and inserting one row per incoming id. When
        /// PartyGrpDTL_IDs is null or empty the existing members are left as they were, so this
        /// path never empties a group.
        /// </summary>
        public string Update(PartyGroupHdrMaster partyGroupmaster)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                Model.PARTY_GROUP_HDR tblgroup = mapper.Map<PartyGroupHdrMaster, Model.PARTY_GROUP_HDR>(partyGroupmaster);
                unitOfWork.Repository<Model.PARTY_GROUP_HDR>().Update(tblgroup);
                unitOfWork.Save();

                // Loaded before any new rows are inserted, so the delete loop only sees the
                // members this header had before the call.
                var dtlrecord = (from parties in unitOfWork.Repository<Model.PARTY_GROUP_DTL>().GetAll() where parties.PARTYGRPHDR_ID == partyGroupmaster.PARTYGRPHDR_ID select parties).ToList();

                if (partyGroupmaster.PartyGrpDTL_IDs != null && partyGroupmaster.PartyGrpDTL_IDs.Count > 0)
                {
                    if (dtlrecord != null)
                    {
                        foreach (Model.PARTY_GROUP_DTL item in dtlrecord)
                        {
                            unitOfWork.Repository<Model.PARTY_GROUP_DTL>().Delete(item);
                            unitOfWork.Save();
                        }
                    }

                    foreach (string data in partyGroupmaster.PartyGrpDTL_IDs)
                    {
                        PartyGroupDtlMaster partygroupdtlmodel = new PartyGroupDtlMaster();
                        partygroupdtlmodel.PARTYGRPHDR_ID = partyGroupmaster.PARTYGRPHDR_ID;
                        // Same conversion as in Insert, so a non-numeric id throws after the old
                        // rows have already gone through Delete and Save.
                        partygroupdtlmodel.PARTY_ID = Convert.ToInt32(data);
                        Model.PARTY_GROUP_DTL partydtlmaster = mapper.Map<PartyGroupDtlMaster, Model.PARTY_GROUP_DTL>(partygroupdtlmodel);
                        unitOfWork.Repository<Model.PARTY_GROUP_DTL>().Insert(partydtlmaster);
                        unitOfWork.Save();
                    }
                }
                return partyGroupmaster.PARTYGRPCODE;
            }
        }
        /// <summary>
        /// Maps every header row with no ISACTIVE filter; an empty table gives an empty list.
        /// </summary>
        public List<PartyGroupHdrMaster> GetPartyGroupList()
        {
            List<PartyGroupHdrMaster> grpMaster = new List<PartyGroupHdrMaster>();
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                List<Model.PARTY_GROUP_HDR> list = (from partygrp in unitOfWork.Repository<Model.PARTY_GROUP_HDR>().GetAll() select partygrp).ToList();
                grpMaster = mapper.Map<List<Model.PARTY_GROUP_HDR>, List<PartyGroupHdrMaster>>(list);
            }
            return grpMaster;
        }
        /// <summary>
        /// Takes the first header whose PARTYGRPHDR_ID equals GroupID; when none matches,
        /// FirstOrDefault yields null and that null is what the mapper receives.
        /// </summary>
        public PartyGroupHdrMaster GetPartyGroupById(int? GroupID)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var reclist = (from partyGrpHdr in unitOfWork.Repository<Model.PARTY_GROUP_HDR>().GetAll() where partyGrpHdr.PARTYGRPHDR_ID == GroupID select partyGrpHdr).FirstOrDefault();
                return mapper.Map<Model.PARTY_GROUP_HDR, PartyGroupHdrMaster>(reclist);
            }
        }
        public List<PartyGroupDtlMaster> GetPartiesOfPartyGrp(Nullable<int> GroupID, Nullable<int> plantId)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                // Inner join to ADM_DEALER on PARTY_ID = DEALER_ID, so members with no dealer row
                // are dropped; a null plantId turns the plant test off, while plantId 3 keeps only
                // members whose dealer has PLANT_ID 3.
                List<Model.PARTY_GROUP_DTL> list = (from partyGrpDtl in unitOfWork.Repository<Model.PARTY_GROUP_DTL>().GetAll()
                                                    join dealer in unitOfWork.Repository<Model.ADM_DEALER>().GetAll() on partyGrpDtl.PARTY_ID equals dealer.DEALER_ID
                                                    where partyGrpDtl.PARTYGRPHDR_ID == GroupID && (plantId == null || dealer.PLANT_ID == plantId)
                                                    select partyGrpDtl).ToList();
                return mapper.Map<List<Model.PARTY_GROUP_DTL>, List<PartyGroupDtlMaster>>(list);
            }
        }
        /// <summary>
        /// Runs USP_GETGEOGRAPHYBYAREAFITER with its values bound as SqlParameters rather than
        /// joined into the SQL text; the rows come back as PartyGroupDtlMaster directly, without
        /// the mapper.
        /// </summary>
        public List<PartyGroupDtlMaster> GetAllDealerDTLAreaByFilterid(int TypeId, string PageName, string data, int userid)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                List<PartyGroupDtlMaster> list = unitOfWork.Repository<PartyGroupDtlMaster>().GetEntityByExecuteSql("USP_GETGEOGRAPHYBYAREAFITER @AREATYPE,@DATAFOR,@AREAID,@USERID"
                                                                                                             , new SqlParameter("@AREATYPE", TypeId)
                                                                                                             , new SqlParameter("@DATAFOR", PageName)
                                                                                                             , new SqlParameter("@AREAID", data)
                                                                                                             , new SqlParameter("@USERID", userid)
                                                                                                             ).ToList();
                return list;
            }
        }
        /// <summary>
        /// Returns true when no header has exactly this PARTYGRPNAME and false when one does, so
        /// true means the name is not yet taken.
        /// </summary>
        public bool IsPartyGrpExist(string PartyGrpName)
        {

            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                var reclist = (from m in unitOfWork.Repository<Model.PARTY_GROUP_HDR>().GetAll()
                               where (m.PARTYGRPNAME == PartyGrpName)
                               select m).FirstOrDefault();

                bool result = true;

                if (reclist != null)
                {
                    result = false;
                }


                return result;
            }


        }

        /// <summary>
        /// Lists groups with ISACTIVE "Y" other than the given one; an id that matches no header
        /// returns every active group.
        /// </summary>
        public List<PartyGroupHdrMaster> GetAllExistingPartyGroupList(int PartyGrpHDR_ID)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                List<Model.PARTY_GROUP_HDR> list = (from m in unitOfWork.Repository<Model.PARTY_GROUP_HDR>().GetAll() where (m.PARTYGRPHDR_ID != PartyGrpHDR_ID && m.ISACTIVE == "Y") select m).ToList();
                return mapper.Map<List<Model.PARTY_GROUP_HDR>, List<PartyGroupHdrMaster>>(list);
            }
        }

        /// <summary>
        /// Sends the same procedure call with the same four parameters as
        /// GetAllDealerDTLAreaByFilterid, so both return the same rows for the same arguments.
        /// </summary>
        public List<PartyGroupDtlMaster> GetAllPartyDTLByFilterid(int TypeId, string PageName, string data, int userid)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork())
            {
                List<PartyGroupDtlMaster> list = unitOfWork.Repository<PartyGroupDtlMaster>().GetEntityByExecuteSql("USP_GETGEOGRAPHYBYAREAFITER @AREATYPE,@DATAFOR,@AREAID,@USERID"
                                                                                                             , new SqlParameter("@AREATYPE", TypeId)
                                                                                                             , new SqlParameter("@DATAFOR", PageName)
                                                                                                             , new SqlParameter("@AREAID", data)
                                                                                                             , new SqlParameter("@USERID", userid)
                                                                                                             ).ToList();
                return list;
            }
        }

    }
}
