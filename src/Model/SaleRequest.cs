namespace fenvilin.hugins1.gateway.Model
{
    /// <summary>
    /// S1 Tarafından Beklenen Sale Enums
    /// </summary>
    public enum DocCategory
    {
        /// <summary>
        /// Without a StringEnumConverter, Newtonsoft.Json writes these as their numbers, so the
        /// explicit values are the wire format and must not be renumbered.
        /// </summary>
        SALE = 0,
        ADVANCE = 1,
        BILL = 2,
        CHARGE_ACCOUNT = 3,
        CUSTOM = 4
    }

    /// <summary>
    /// Satış tipi
    /// </summary>
    public enum SaleType
    {
        RECEIPT = 0,
        E_INVOICE = 1,
        E_ARCHIVE = 2,
        DUTY_FREE = 3,
        CO_PAY = 4
    }

    /// <summary>
    /// Ödeme tipi
    /// </summary>
    public enum PaymentType
    {
        /// <summary>
        /// The numbers are serialized, so new kinds go after 11 and existing values keep their
        /// number.
        /// </summary>
        CASH = 0,
        EFT_POS = 1,
        VOUCHER = 2,
        VOUCHER_POS = 3,
        CHECK = 4,
        WIRE = 5,
        OPEN_ACCOUNT = 6,
        NO_CHARGE = 7,
        LOYALTY_POINTS = 8,
        GIFT_CARD = 9,
        VPOS = 10,
        MOBILE = 11
    }

    /// <summary>
    /// Belge Durumu
    /// </summary>
    public enum DocumentStatus
    {
        OPEN = 0,
        COMPLETED = 1,
        CANCELLED = 2
    }
}
