/*
 * Turns a bag-to-box relation into a box-bind-bag processing request. It copies the relation with
 * a normalized bag list and gives it a request id hashed from the order, box and bag codes.
 */
using HandyProcess.Transport;
using System;
using System.Linq;
using System.Text;

namespace ICRSystem
{
    internal static class BagBoxTransferMessage
    {
        public static ProcessingArgs Create(BagBoxRelationData relation)
        {
            if (relation == null) throw new ArgumentNullException(nameof(relation));
            // A null bag list becomes empty, so BagCount is then 0.
            var bagCodes = relation.BagCodes?.ToArray() ?? Array.Empty<string>();
            var timestampUtcMs = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            // Ordinal sorting means the same bag set in any order gives the same fingerprint, and
            // the current time is left out, so repeated calls for one relation share a RequestId.
            var fingerprintSource = string.Join("\u001f", new[] { relation.OrderSN, relation.BoxCode }.Concat(bagCodes.OrderBy(code => code, StringComparer.Ordinal)));
            using (var sha256 = System.Security.Cryptography.SHA256.Create())
            {
                var hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(fingerprintSource));
                // RequestId is the first 16 of the 32 hash bytes, written as 32 lowercase hex
                // characters. BoundAtUtcMs falls back to the creation time when it is not
                // positive.
                return new ProcessingArgs
                {
                    RequestId = BitConverter.ToString(hash, 0, 16).Replace("-", string.Empty).ToLowerInvariant(),
                    Type = ProcessingType.BoxBindBag,
                    TimestampUtcMs = timestampUtcMs,
                    Data = new ProcessingData
                    {
                        BagBoxRelation = new BagBoxRelationData
                        {
                            OrderSN = relation.OrderSN,
                            OrderNo = relation.OrderNo,
                            BatchNo = relation.BatchNo,
                            ProductCode = relation.ProductCode,
                            BoxCode = relation.BoxCode,
                            BagCodes = bagCodes,
                            BagCount = bagCodes.Length,
                            BindingIndex = relation.BindingIndex,
                            BoundAtUtcMs = relation.BoundAtUtcMs > 0 ? relation.BoundAtUtcMs : timestampUtcMs
                        }
                    }
                };
            }
        }
    }
}
