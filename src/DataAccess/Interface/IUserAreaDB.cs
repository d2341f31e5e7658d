/*
 * Declares UserAreaMaster records keyed by a user and a city. It covers insert, removal, lookups
 * by user and by id, an existence check for a user and city pair, and filtered queries.
 */
using BusinessObject;
using System;
using System.Collections.Generic;

namespace DataAccess.Interface
{
    public interface IUserAreaDB
    {
        void Insert(UserAreaMaster userareamaster);

        void RemoveUserArea(UserAreaMaster userAreaMaster);

        List<UserAreaMaster> GetAllUserArea();

        /// <summary>
        /// The user id is nullable, so a caller may pass null.
        /// </summary>
        List<UserAreaMaster> GetAllUserAreaByUserId(Nullable<int> User_Id);

        bool IsUserAreaExist(int User_Id, int City_Id);

        UserAreaMaster GetByUserAreaId(int UserAreaId);

        /// <summary>
        /// Returns Common_UserArea, whereas the similar GetAllUserDTLAreaByFilterid returns
        /// UserAreaMaster.
        /// </summary>
        List<Common_UserArea> GetAllUserAreaByFilterid(int TypeId, string PageName, string data, int userId);

        List<UserAreaMaster> GetAllUserDTLAreaByFilterid(int TypeId, string PageName, string data, int userid);
    }
}
