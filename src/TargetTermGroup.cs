namespace MultiLexConstruction.src
{
    /// <summary>
    /// A target term with the source terms aligned to it, as sentimentMatching groups them.
    /// </summary>
    class TargetTermGroup<T1, T2>
    {
        public T1 trgTerm;
        public T2 srcList;

        public TargetTermGroup(T1 trgTerm, T2 srcList)
        {
            this.trgTerm = trgTerm;
            this.srcList = srcList;
        }
    }
}
