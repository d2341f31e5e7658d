/*
 * Declares two reads on PlantMaster: a list filtered by status text and one record by id.
 */
using System.Collections.Generic;
using BusinessObject;

namespace DataAccess.Interface
{
    public interface IPlantDB
    {
        List<PlantMaster> GetAllPlantByStatus(string status);
        PlantMaster GetPlantById(int PlantId);


    }
}
