// Stand-in for Prism's XAML namespace: maps http://prismlibrary.com to the stand-in's namespaces.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism")]
[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.Services.Dialogs")]
