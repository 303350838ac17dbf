// Stand-in for the store's own records of what it sold: a small JSON file that the store stand-in writes and the
// game server stand-in reads to check a receipt. Its path is the environment variable PANGOLIN_STORE_LEDGER, or
// pangolin-store-ledger.json in the temp folder.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace OnePF
{
    public static class StoreLedger
    {
        public class Sale
        {
            public string OrderId { get; set; }
            public string Sku { get; set; }
            public string DeveloperPayload { get; set; }
            public bool Paid { get; set; }
            /// <summary>Consumed at the store (consumeProduct): no longer owned, so no longer in the inventory.</summary>
            public bool Consumed { get; set; }

            public Purchase ToPurchase()
            {
                return new Purchase { Sku = Sku, OrderId = OrderId, Token = OrderId, DeveloperPayload = DeveloperPayload };
            }
        }

        private class Book
        {
            public List<string> PaidSkus { get; set; } = new List<string>();
            public List<Sale> Sales { get; set; } = new List<Sale>();
        }

        private static readonly object gate = new object();

        public static string Path
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PANGOLIN_STORE_LEDGER");
                return string.IsNullOrEmpty(path) ? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pangolin-store-ledger.json") : path;
            }
        }

        /// <summary>The sale with this order id, or null when the store never sold it.</summary>
        public static Sale Find(string orderId)
        {
            lock (gate) {
                return Read().Sales.Find(s => s.OrderId == orderId);
            }
        }

        /// <summary>Records a sale of the sku: paid only if a test marked the sku paid.</summary>
        public static Sale Sell(string sku, string developerPayload)
        {
            lock (gate) {
                Book book = Read();
                var sale = new Sale {
                    OrderId = "order-" + (book.Sales.Count + 1) + "-" + Guid.NewGuid().ToString("N").Substring(0, 8),
                    Sku = sku,
                    DeveloperPayload = developerPayload,
                    Paid = book.PaidSkus.Contains(sku),
                };
                book.Sales.Add(sale);
                Write(book);
                return sale;
            }
        }

        /// <summary>The sku's later sales, and those still waiting for payment, count as paid.</summary>
        public static void MarkPaid(string sku)
        {
            lock (gate) {
                Book book = Read();
                if (!book.PaidSkus.Contains(sku)) {
                    book.PaidSkus.Add(sku);
                }
                foreach (Sale sale in book.Sales) {
                    if (sale.Sku == sku && !sale.Consumed) {
                        sale.Paid = true;
                    }
                }
                Write(book);
            }
        }

        public static void Consume(string orderId)
        {
            lock (gate) {
                Book book = Read();
                Sale sale = book.Sales.Find(s => s.OrderId == orderId);
                if (sale != null) {
                    sale.Consumed = true;
                    Write(book);
                }
            }
        }

        /// <summary>The sales not consumed at the store, paid or still waiting for payment.</summary>
        public static List<Sale> Owned()
        {
            lock (gate) {
                return Read().Sales.FindAll(s => !s.Consumed);
            }
        }

        private static Book Read()
        {
            string path = Path;
            return File.Exists(path) ? JsonConvert.DeserializeObject<Book>(File.ReadAllText(path)) : new Book();
        }

        private static void Write(Book book)
        {
            string path = Path;
            File.WriteAllText(path + ".temp", JsonConvert.SerializeObject(book, Formatting.Indented));
            File.Move(path + ".temp", path, true);
        }
    }
}
