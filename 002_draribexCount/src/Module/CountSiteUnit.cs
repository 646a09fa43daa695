/*
 * Row type for site records, built through UnitClass's parameterless constructor.
 */
using draribex.Public;
using draribex.Public.PFW;
using draribex.UserActor;

namespace draribex.Count.Module
{
    public partial class CountSiteUnit : UnitClass
    {
        public CountSiteUnit()
            : base()
        {
        }
    }

}
