// Stand-in for the maker's resx localisation service: creates the labels object as it is.
namespace Common.UI.ResxLocalizableObject
{
    public static class ResourceServices<T> where T : new()
    {
        public static T CreateResources()
        {
            return new T();
        }
    }
}
