/*
 * Chooses one of two data-access assemblies from the Database app setting and returns objects from
 * it through the MyShop.IDAL interfaces. The static constructor stores the chosen assembly name in
 * path. Each Create method appends a fixed class name to path, loads the assembly with that same
 * name, builds the class by reflection and casts it to its interface. Callers depend only on the
 * interfaces, so the setting decides which implementation every factory method returns. Nothing is
 * cached, and each call returns a new object.
 */
using System;
using System.Reflection;
using System.Configuration;

namespace MyShop.DALFactory
{
	/// <summary>
	/// All working members are static. The public constructor does nothing, and the class holds no
	/// instance state.
	/// </summary>
	public class DataAccess
	{
		public DataAccess()
		{
		}

        /// <summary>
        /// Serves as both the assembly name passed to Assembly.Load and the namespace prefix of
        /// every type name built below. Only the static constructor sets it, and it is protected so
        /// derived classes can read it.
        /// </summary>
        protected static string path;
        /// <summary>
        /// The runtime runs this once, before the first Create call. If the Database key is absent,
        /// AppSettings yields null and ToLower throws. The constructor then fails, and each later
        /// use of the class throws TypeInitializationException.
        /// </summary>
        static DataAccess()
        {
            // The value is lower-cased and trimmed before comparing, so " SQL " selects the SQL
            // Server assembly. Any other value, such as "access" or "oracle", falls through to the
            // Access assembly.
            if (ConfigurationManager.AppSettings["Database"].ToLower().Trim() == "sql")
            {
                path = "MyShop.SQLServerDAL";
            }
            else
            {
                path = "MyShop.AccessDAL";
            }
        }
        //抽象工厂消除命名空间引用
		public static MyShop.IDAL.IUser       CreateUser()
		{		
			// With path set to "MyShop.SQLServerDAL", this gives "MyShop.SQLServerDAL.User". This
			// only works if the assembly's name and the namespace of its classes are the same
			// string.
			string typeName = path + ".User";
			// Assembly.Load resolves the name as an assembly display name. CreateInstance needs a
			// public parameterless constructor and returns null when the assembly has no type with
			// that exact name.
			object instance = Assembly.Load(path).CreateInstance(typeName);
			// A null instance passes through the cast as null. A type that does not implement
			// IUser throws InvalidCastException here rather than at the caller.
			return (MyShop.IDAL.IUser)instance;
		}
		public static MyShop.IDAL.IProduct       CreateProduct()
		{		
			string typeName = path + ".Product";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IProduct)instance;
		}
		public static MyShop.IDAL.ICart       CreateCart()
		{		
			string typeName = path + ".Cart";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.ICart)instance;
		}
		public static MyShop.IDAL.IDeliverType       CreateDeliverType()
		{		
			string typeName = path + ".DeliverType";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IDeliverType)instance;
		}
		public static MyShop.IDAL.IProducer       CreateProducer()
		{		
			string typeName = path + ".Producer";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IProducer)instance;
		}
		public static MyShop.IDAL.IOrder       CreateOrder()
		{		
			string typeName = path + ".Order";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IOrder)instance;
		}
		public static MyShop.IDAL.IOrderItem       CreateOrderItem()
		{		
			string typeName = path + ".OrderItem";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IOrderItem)instance;
		}
		public static MyShop.IDAL.IPaymentType       CreatePaymentType()
		{		
			string typeName = path + ".PaymentType";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IPaymentType)instance;
		}
		public static MyShop.IDAL.IUserGroup       CreateUserGroup()
		{		
			string typeName = path + ".UserGroup";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IUserGroup)instance;
		}
		public static MyShop.IDAL.ICategory       CreateCategory()
		{		
			string typeName = path + ".Category";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.ICategory)instance;
		}
		public static MyShop.IDAL.IProductKinds       CreateProductKinds()
		{		
			string typeName = path + ".ProductKinds";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IProductKinds)instance;
		}
		public static MyShop.IDAL.IAnnounce       CreateAnnounce()
		{		
			string typeName = path + ".Announce";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IAnnounce)instance;
		}
		public static MyShop.IDAL.IConfig       CreateConfig()
		{		
			string typeName = path + ".Config";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IConfig)instance;
		}
		public static MyShop.IDAL.ICity       CreateCity()
		{		
			string typeName = path + ".City";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.ICity)instance;
		}
		public static MyShop.IDAL.IPayment       CreatePayment()
		{		
			string typeName = path + ".Payment";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IPayment)instance;
		}
		public static MyShop.IDAL.IBank       CreateBank()
		{		
			string typeName = path + ".Bank";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IBank)instance;
		}
		public static MyShop.IDAL.IBankrollItem       CreateBankrollItem()
		{		
			string typeName = path + ".BankrollItem";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IBankrollItem)instance;
		}
		public static MyShop.IDAL.IDeliverItem       CreateDeliverItem()
		{		
			string typeName = path + ".DeliverItem";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IDeliverItem)instance;
		}
		public static MyShop.IDAL.IInvoiceItem       CreateInvoiceItem()
		{		
			string typeName = path + ".InvoiceItem";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IInvoiceItem)instance;
		}
		public static MyShop.IDAL.IChannel       CreateChannel()
		{		
			string typeName = path + ".Channel";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IChannel)instance;
		}
        /// <summary>
        /// This follows the same pattern as the methods above. The appended class name must match
        /// exactly, because CreateInstance(string) is case-sensitive.
        /// </summary>
        public static MyShop.IDAL.ITrademark CreateTrademark()
        {
            string typeName = path + ".Trademark";
            object instance = Assembly.Load(path).CreateInstance(typeName);
            return (MyShop.IDAL.ITrademark)instance;
        }
		public static MyShop.IDAL.IAdmin       CreateAdmin()
		{		
			string typeName = path + ".Admin";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IAdmin)instance;
		}
		public static MyShop.IDAL.ILog       CreateLog()
		{		
			string typeName = path + ".Log";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.ILog)instance;
		}

		/// <summary>
		/// The name resolves to path + ".Class", for example "MyShop.AccessDAL.Class", and must
		/// match the class as it stands.
		/// </summary>
		public static MyShop.IDAL.IClass       CreateClass()
		{		
			string typeName = path + ".Class";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IClass)instance;
		}
		public static MyShop.IDAL.IArticle       CreateArticle()
		{		
			string typeName = path + ".Article";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IArticle)instance;
		}
		public static MyShop.IDAL.IVote       CreateVote()
		{		
			string typeName = path + ".Vote";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IVote)instance;
		}
		public static MyShop.IDAL.IHelp       CreateHelp()
		{		
			string typeName = path + ".Help";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IHelp)instance;
		}
		public static MyShop.IDAL.IGuestBook       CreateGuestBook()
		{		
			string typeName = path + ".GuestBook";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IGuestBook)instance;
		}
		public static MyShop.IDAL.IPayPlatform       CreatePayPlatform()
		{		
			// Like every factory method here, this builds a new instance on each call and keeps no
			// reference to it in this class.
			string typeName = path + ".PayPlatform";
			object instance = Assembly.Load(path).CreateInstance(typeName);
			return (MyShop.IDAL.IPayPlatform)instance;
		}

		
	}
}
