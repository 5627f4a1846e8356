namespace EC2
{
    /// <summary>
    /// What this product does beyond the common reinforced-concrete calculations.
    /// </summary>
    public static class ProductSpecific
    {
        /// <summary>
        /// Loads are entered per load type, not as a set of external forces.
        /// </summary>
        public static bool IsExternalForces
        {
            get { return false; }
        }
    }
}
