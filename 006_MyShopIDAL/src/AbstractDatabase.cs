/*
 * Empty abstract base with no state and no members, so subclasses inherit nothing but the type.
 */
using System;

namespace MyShop.IDAL
{
    /// <summary>
    /// 数据库访问类的抽象基类
    /// </summary>
    public abstract class AbstractDatabase
    {
        public AbstractDatabase()
        {
        }
    }
}
