// Stand-in for the portal's sign-in library (EduMinistry.Security), which is not available here.
// It keeps only what the betterment page calls: Utilities.Cast<T> and UserLoginInformation.GlobalAcademicId.
using System;

namespace EduMinistry.Security
{
    public static class Utilities
    {
        public static T Cast<T>(object value)
        {
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }

    public class UserLoginInformation
    {
        public int GlobalAcademicId { get; set; }
    }
}
