// Stand-in for the MivaLin back-end server: weight-signature sampling — stores, items to sample, samples added
// and deleted, the sampler's history, carts and their tare weighed on a wave box.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Shared;
using Shared.MivaLin.Contracts.Model;
using Shared.MivaLin.Contracts.Requests;
using Shared.MivaLin.Contracts.Responses;
using static MivaLin.Server.Program;

namespace MivaLin.Server
{
    public static class SamplingApi
    {
        const string V4 = "/services/v4";
        // the weights are kept in kg; the app reads an item's header in pounds (scan screen), the samples screen's
        // average and deviation in grams, the samples in kg, and sends a new sample in grams; a cart's tare and
        // a box's weight it reads and saves in grams
        const double Pounds = 2.20462262, Grams = 1000;

        public static void Register(Backend b)
        {
            Map("GET", V4 + "/stores", Access.Device, r => b.seed.stores);
            Map("POST", V4 + "/weightsignatures", Access.Device, r =>
            {
                var item = Item(b, r.As<ItemWeightSignatureRequest>());
                return new ItemWeightSignatureResponse
                {
                    itemWeightSignatureTypes = new List<ItemWeightSignatureHeaderContract> { Header(b, item, new ItemWeightSignatureHeaderContract(), Pounds) },
                    linkedItems = item.linked?.Select(x => b.Find(x).item).Where(x => x != null).Select(x => new LinkedItemContract { barcode = x.barcode, itemId = x.itemId, description = x.description, units = 1 }).ToList()
                };
            });
            Map("POST", V4 + "/itemforsamples", Access.Device, r => Samples(b, Item(b, r.As<ItemWeightSignatureRequest>())));
            // a sample of 0 kg or less is refused; one further than three standard deviations from the mean of
            // at least three samples is kept as an outlier
            Map("POST", V4 + "/sample/item", Access.Device, r =>
            {
                var q = r.As<AddItemWeightSignatureRequest>();
                var item = Item(b, q);
                if (q.weight <= 0) throw new ApiError(200, 321, "no weight");
                var kg = q.weight / Grams;
                var list = List(b, item);
                var (count, avg, sd) = Backend.Stats(list);
                bool outlier = count >= 3 && Math.Abs(kg - avg) > 3 * Math.Max(sd, 0.001);
                list.Add(new SampleContract(b.NextId(), kg, q.samplerId ?? r.Session.op?.id, item.itemId, outlier, Backend.Now()));
                return Samples(b, item);
            });
            Map("POST", V4 + "/sample/item/delete", Access.Device, r =>
            {
                var q = r.As<DeleteItemWeightSignatureRequest>();
                var item = Item(b, q);
                var ids = (q.samples ?? new List<SampleContract>()).Select(s => s.id).ToHashSet();
                List(b, item).RemoveAll(s => ids.Contains(s.id));
                return Samples(b, item);
            });
            Map("POST", V4 + "/samplerhistory", Access.Device, r =>
            {
                var samplerId = r.Long("samplerId") ?? r.Session.op?.id;
                return new ItemWeightSignatureResponse
                {
                    itemWeightSignatureTypes = b.samples.Where(kv => kv.Value.Any(s => s.samplerId == samplerId))
                        .Select(kv => b.seed.items.FirstOrDefault(i => i.itemId == kv.Key)).Where(i => i != null)
                        .Select(i => Header(b, i, new ItemWeightSignatureHeaderContract(), Pounds)).ToList()
                };
            });
            Map("POST", V4 + "/cart/find", Access.Device, r =>
            {
                var cart = b.CartContract(b.Cart(r.Str("barcode")) ?? throw new ApiError(200, 207, "cart not found"));
                cart.weight *= Grams;
                return new CartServiceResponse { cart = cart };
            });
            Map("POST", V4 + "/box/getweight/bybarcode", Access.Device, r => ((b.Box(r.Str("barcode")) ?? throw new ApiError(404, 101, "no such box")).weight ?? 0) * Grams);
            // the carts weighed empty: their tare is kept (a new barcode makes a new cart); the ids come back
            Map("POST", V4 + "/maintenance/carts/save", Access.Device, r => (r.Body as JArray ?? new JArray()).Select(x =>
            {
                var cart = b.seed.carts.FirstOrDefault(c => c.id == ((long?)x["id"] ?? -1)) ?? b.Cart((string)x["barcode"]);
                if (cart == null) b.seed.carts.Add(cart = new SeedCart { id = b.NextId(), barcode = (string)x["barcode"], storeId = (long?)x["store"]?["id"] ?? b.seed.stores[0].id, type = CartTypeContract.TROLLEY });
                cart.weight = (double?)x["weight"] / Grams ?? cart.weight;
                return (long?)cart.id;
            }).ToList());
        }

        static SeedItem Item(Backend b, ItemWeightSignatureRequest q) =>
            b.seed.items.FirstOrDefault(i => q.itemId != null && i.itemId == q.itemId) ?? b.Find(q.barcode).item ?? throw new ApiError(200, 322, "item not found for sampling");

        static List<SampleContract> List(Backend b, SeedItem item) => b.samples.TryGetValue(item.itemId, out var l) ? l : b.samples[item.itemId] = new List<SampleContract>();

        static T Header<T>(Backend b, SeedItem item, T h, double unit) where T : ItemWeightSignatureHeaderContract
        {
            var (count, avg, sd) = Backend.Stats(List(b, item));
            h.id = item.itemId; h.barcode = item.barcode; h.description = item.description; h.validSamplesCount = count;
            h.avgWeight = Math.Round(avg * unit, 4); h.stdDev = Math.Round(unit * sd, 4);
            return h;
        }

        static ItemWeightSignatureSamplesResponse Samples(Backend b, SeedItem item) => new ItemWeightSignatureSamplesResponse
        {
            itemWeightSignatureSampleType = Header(b, item, new SampleItemWeightSignatureContract { samples = List(b, item).ToList() }, Grams)
        };
    }
}
