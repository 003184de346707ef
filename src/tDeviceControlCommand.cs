/*
 * Declares tDeviceControlCommand as a class with no members.
 */
namespace CylaVan
{
    public class tDeviceControlCommand
    {
    }
}
