using System.Collections.Generic;
using BusinessObject;

namespace DataAccess.Interface
{
   /// <summary>
   /// Data access contract for DSR detail rows.
   /// </summary>
   public interface IDSR_DTLDB
    {
       void Insert(DSR_DTLMaster dsrdtlmaster);
       void Update(DSR_DTLMaster dsrdtlmaster);
       List<DSR_DTLMaster> GetAlldsr_dtllist();
       DSR_DTLMaster GetPlandtlByPlanDtlId(int planid);
       /// <summary>
       /// This overload filters by plan code string, while the parameterless form takes no filter.
       /// </summary>
       List<DSR_DTLMaster> GetAlldsr_dtllist(string PLANCODE);
       /// <summary>
       /// Takes the detail row and a separate PLANID.
       /// </summary>
       string UPDSiglesdr(DSR_DTLMaster dsrdtlmaster, int PLANID);

        //This is Used to Save DSR Header and detail on plan parameter.
        string insertdsrhdrdtl(DSR_HDRMaster dsrhdrMaster, List<DSR_DTLMaster> dsrdtlMasterList, int ationtype, int empId, string dsrType);
       /// <summary>
       /// Get DSR Detail by planId and UserId
       /// </summary>
       /// <param name="PLANID"></param>
       /// <param name="USERID"></param>
       /// <returns></returns>
       List<DSR_DTLMaster> Getdsr_dtllist(int PLANID, int USERID);
       /// <summary>
       /// This overload omits the user id that the two-argument form takes.
       /// </summary>
       List<DSR_DTLMaster> Getdsr_dtllist(int PLANID);
       /// <summary>
       /// Takes a list of detail rows with the user id, and mode as a plain string.
       /// </summary>
       string ApproveDSRDTL(List<DSR_DTLMaster> dsrDTLList,int userId,string mode);
        DSR_DTLMaster GetById(int id);
        DSR_DTLMaster GetdsrdtlByDsrDtlId_View(int DsrDtlId);
    }
}
