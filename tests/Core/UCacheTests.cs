using TemplateObjet;
using Xunit;

namespace Tests.Core
{
    public class UCacheTests
    {
        [Fact]
        public void FetchLoadsOnceAndTriggerInvalidatesTheClass()
        {
            var cache = new UCache();
            int loads = 0;
            UCache.FetchAndStoreHandler<string> load = () => { loads++; return "v" + loads; };
            Assert.Equal("v1", cache.Fetch("magasin", "1", load));
            Assert.Equal("v1", cache.Fetch("magasin", "1", load));
            cache.DoInvalidate("magasin", " Magasin_Change ");
            cache.ExecuteTriggers("magasin_change");
            Assert.Equal("v2", cache.Fetch("magasin", "1", load));
            Assert.Equal(2, loads);
        }
    }
}
