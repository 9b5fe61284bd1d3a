/*
 * Looks up text by ID in the Common.Globalization resources of this assembly. An exception while
 * reading yields "", while an unknown ID yields the null that ResourceManager.GetString returns.
 */
using System;
using System.Reflection;
using System.Resources;

namespace Common
{
    public static class P2Globalization
    {
        static ResourceManager resourceManager;
        static P2Globalization()
        {
            resourceManager = new ResourceManager("Common.Globalization", Assembly.GetAssembly(typeof(P2Globalization)));
        }
        public static string GetString(string ID)
        {
            string strMessage = "";
            try
            {
                strMessage = resourceManager.GetString(ID);
            }
            catch (Exception)
            {
            }
            return strMessage;
        }
    }
}
