// Files that import `AppLanguages` and then write `AppResources.Localization.X` mean the AppLanguages.AppResources namespace.
global using AppResources = AppLanguages.AppResources;
