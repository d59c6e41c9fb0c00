/*
 * Declares no members; MonAnService implements it and adds none.
 */
namespace Admin.Service.IService
{
    public interface IMonAnService
    {
    }
}
