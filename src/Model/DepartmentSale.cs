/*
 * Declares a class here that has no members of its own.
 */
namespace fenvilin.hugins1.gateway.Model
{
    public class DepartmentSale
    {
    }
}
