/*
 * Declares an abstract base class whose only member is an empty public constructor.
 */
using System.Data.OleDb;
using MyShop.Model;

namespace MyShop.AccessDAL 
{
	public abstract class AbstractDatabase
	{
        public AbstractDatabase()
        {
        }
	}
}
