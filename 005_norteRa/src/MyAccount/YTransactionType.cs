namespace norteRa.MyAccount
{
    /// <summary>
    /// The values of YTransaction.TransactionType: a top-up, a transfer between users, a
    /// withdrawal and a consulting charge (4, as the server records a call's fee).
    /// </summary>
    public enum YTransactionType
    {
        存入 = 1,
        转账 = 2,
        提现 = 3,
        咨询消费 = 4
    }
}
