/*
 * Builds a City table by hand and parses it into CityResources. It then sets productivities per
 * hour and a server time 36 seconds after the resources timestamp, and reads each store back
 * against its cap.
 */
using dalbelix.data.model;
using dalbelix.data.parser;
using Google.FlatBuffers;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>A city's stores grow by their hourly productivity from the server's timestamp, within their caps.</summary>
    public class CityResourcesTests
    {
        [Fact]
        public void StoresGrowWithTimeWithinTheirCaps()
        {
            var b = new FlatBufferBuilder(128);
            City.StartCity(b);
            City.AddId(b, 1); City.AddState(b, 1); City.AddResourcesTimestamp(b, 1000);
            City.AddStoreFood(b, 10); City.AddStoreWood(b, 100); City.AddStoreIron(b, 100); City.AddStoreStone(b, 200); City.AddStoreSilver(b, 50);
            City.AddMaxFood(b, 1000); City.AddMaxWood(b, 1e9); City.AddMaxIron(b, 120); City.AddMaxStone(b, 150); City.AddMaxSilver(b, 1000);
            b.Finish(City.EndCity(b).Value);
            var city = new City();
            city.__init(b.DataBuffer.GetInt(b.DataBuffer.Position) + b.DataBuffer.Position, b.DataBuffer);
            CityResources r = CityResourcesParser.getCityResources(city);
            Assert.Equal(0, r.getCurrentEnergyAmount());

            r.setAlgo(1);
            r.setProductivity(-3600, 3600000, 3600000, 3600000, -3600000);
            CityResources.setServerTime(1036);
            // Food 10 at -3600 an hour over the 36 seconds from 1000 to 1036 falls by 36, to -26.
            // The plain getter floors that at 0, and passing true returns the raw value.
            Assert.Equal((0, -26), (r.getCurrentFuelAmount(), r.getCurrentFuelAmount(true)));
            Assert.Equal((120, 200, 0), (r.getCurrentMetalAmount(), r.getCurrentMoneyAmount(), r.getCurrentPlasticAmount()));
            int energy = r.getCurrentEnergyAmount();
            // Wood 100 plus 3,600,000 an hour for 36 s gives 36,100; iron would reach 36,100 too
            // but stops at its cap of 120.
            Assert.InRange(energy, 36100, 36200);
            // Between two server times the local clock carries the amount on.
            System.Threading.Thread.Sleep(100);
            // At 1000 a second, a 100 ms sleep adds about 100; the check asks for only 50.
            Assert.True(r.getCurrentEnergyAmount() >= energy + 50);
        }
    }
}
