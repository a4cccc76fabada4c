// Stand-in for the paid Xceed Zip library, which no registry serves. Form1 only creates ZipEvents.
namespace Xceed.Zip
{
    public class ZipEvents
    {
    }
}
