/*
 * Lazily creates a single shared DesignViewModel on first read, then reuses it.
 */
namespace Save_n_carry
{
    public static class ViewModelLocator
    {
        /// <summary>
        /// Null until DesignViewModel is first read.
        /// </summary>
        private static ViewModels.DesignViewModel designViewModel;

        public static ViewModels.DesignViewModel DesignViewModel =>
            designViewModel ?? (designViewModel = new ViewModels.DesignViewModel());

    }
}
