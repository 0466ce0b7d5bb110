/*
 * Holds the module and direction enums that the voucher download calls take.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    public class CLS_Enums_Info
    {
        public enum InvoicesModule { Emitidos }
        public enum eCFDDirection { Emitidos, Recibidos }
    }
}
