/*
 * Declares an empty abstract base class that has only a parameterless constructor.
 */
using System.Data.SqlClient;

namespace MyShop.SQLServerDAL
{
    public abstract class AbstractDatabase
    {
        public AbstractDatabase()
        {
        }
    }
}
