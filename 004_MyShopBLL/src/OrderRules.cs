/*
 * Declares an order validation class that holds only an empty constructor.
 */
namespace MyShop.BLL
{
	/// <summary>
	/// 订单验证类
	/// </summary>
	public class OrderRules
	{
		public OrderRules()
		{
		}
	}
}
