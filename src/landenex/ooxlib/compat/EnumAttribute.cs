namespace landenex.ooxlib.compat
{

    /**
     * Interface used to define a reference for enum constants that have some kind of value attached.
     */
    public interface EnumAttribute<T>
    {
        /**
         * @return enum reference.
         */
        T Value
        {
            // Getter only; implementers return the enum constant this attached value refers to.
            get;
        }
    }
}
