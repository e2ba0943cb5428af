/// <summary>
/// Internal class whose only member is a public parameterless constructor.
/// </summary>
internal class ILLicenseModule
{
    public ILLicenseModule()
    {
    }
}
