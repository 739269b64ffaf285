using Xamarin.Forms;

namespace Housing
{
    public static class ResourceHelper
    {
        /// <summary>
        /// Finds the specified resource with the given key, searching up the tree.
        /// Attempts to resolve the resource in the current <see cref="T:Xamarin.Forms.Application"/> if nothing was found.
        /// 
        /// Always converts <see cref="OnPlatform{T}"/> into their matching value.
        /// </summary>
        /// <typeparam name="T">The type to convert the found resource to.</typeparam>
        /// <param name="resourceKey">The key to find the resource.</param>
        public static T FindResource<T>(string resourceKey)
        {
            // Searches only the application's resources; with no application or no matching key,
            // the result is default(T).
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(resourceKey, out var value))
            {
                if (value is T t)
                    return t;

                // OnPlatform<T> converts implicitly to T, which yields the value for the running
                // platform.
                if (value is OnPlatform<T> onPlatform)
                    return onPlatform;
            }

            return default(T);
        }
    }
}
