/*
 * Two enums that pick transfer scope (all or selected) and update kind (full or incremental).
 */
namespace ValtaVan.CALVERENData
{
    public enum TransferMode
    {
        All,
        Selected
    }

    public enum UpdateType
    {
        Full,
        Incremental
    }
}
