using System.Web;

/// <summary>Site-wide settings the portal's pages share.</summary>
public class CAPBase
{
    /// <summary>The address of the university's logo (a blank placeholder image here).</summary>
    public static string UniversityLogo()
    {
        return VirtualPathUtility.ToAbsolute("~/Images/logo.png");
    }
}
