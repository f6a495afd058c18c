namespace BraleRa.Wpf.Services
{
}
