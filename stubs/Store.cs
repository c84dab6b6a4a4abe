// Stand-in for the app store's billing: no store is reached, and every purchase answers unpaid.
// Only a test's own call may set answerPaid.
public static class Store
{
    public static bool answerPaid;

    public static bool Buy(string product) => answerPaid;
}
