namespace AltaRio.Core.Keywords
{
    /// <summary>
    /// Contract for a stemmer, where each call handles one term.
    /// </summary>
    public interface IPorterStemmer
    {

        //---------------------------------------------
        // Call this to stem a term. i.e. running = run
        //---------------------------------------------

        string stemTerm(string s);
    }
}
