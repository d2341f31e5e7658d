/*
 * Declares adding UserTypeMaster records and listing them, either all of them or filtered by
 * status text.
 */
using System.Collections.Generic;
using BusinessObject;

namespace DataAccess.Interface
{
    public interface IUserTypeDB
    {
        void AddUserType(UserTypeMaster usertype);

        List<UserTypeMaster> GetAllUserType();

        List<UserTypeMaster> GetAllUserTypeByStatus(string status);
    }
}
