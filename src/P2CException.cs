/*
 * Exception type that only passes its message to the base Exception.
 */
using System;

namespace Common
{
    public class P2CException : Exception
    {
        public P2CException(string strMsg)
            : base(strMsg)
        {
            
        }
    }
}
