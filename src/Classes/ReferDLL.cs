using System;
using System.Reflection;

namespace FileConverter.Classes
{
	/// <summary>
	/// Description of ReferDLL.
	/// </summary>
	public class ReferDLL
	{		
		/// <summary>
        /// Add the reference of DLL
        /// </summary>
        /// <param name="assemblyDetails">Name and other details of the DLL</param>
        public static void AddReference(string assemblyDetails)
        {
            //Load the DLL
            Assembly securityDLL = Assembly.Load(assemblyDetails);

            // Assembly.Load throws when the assembly cannot be found or loaded. Loading it into
            // the domain is the only lasting effect of this method.
            if (securityDLL == null)
            {
                return;
            }

            // Get all the types defined in the assembly
            Type[] allTypesAndClassesInDLL = securityDLL.GetTypes();

            foreach (Type tempTypes in allTypesAndClassesInDLL)
            {
                // The scan stops at the first type named SecurityCheck, compared after trimming
                // and ignoring case. The method returns nothing in either case.
                if (string.Equals(tempTypes.Name.Trim(), "SecurityCheck", StringComparison.CurrentCultureIgnoreCase))
                {
                    return;
                }
            }

            return;
        }
    }
}
