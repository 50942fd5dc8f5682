using FreeSql.DataAnnotations;
using HandyProcess.Models;
using ICRSystem;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace HandyProcess
{
    /// <summary>
    /// Master data in the program's database: products (materials) and work teams as synchronised
    /// from the platform. Combo boxes list them as "Id Name", the form the dialogs split on ' '.
    /// </summary>
    public class DataManager
    {
        public static DataManager Instance { get; } = new DataManager();

        public void LoadProduct(ComboBox combo)
        {
            LoadProduct(combo, string.Empty, -1);
        }

        /// <summary>Lists the products whose code or name contains keyword and selects the item at index, if there is one.</summary>
        public void LoadProduct(ComboBox combo, string keyword, int index)
        {
            Fill(combo, Program.Manager.Select<ProductModel>().Select(a => a.Id + " " + a.Name).Where(a => a.Contains(keyword)), index);
        }

        public void LoadWorkTeam(ComboBox combo)
        {
            Fill(combo, Program.Manager.Select<WorkTeamModel>().Select(a => a.Id + " " + a.Name), -1);
        }

        public ProductModel SelectProduct(string id)
        {
            return Program.Manager.Instance.Select<ProductModel>().Where(a => a.Id == id).ToOne();
        }

        public WorkTeamModel SelectWorkTeam(string id)
        {
            return Program.Manager.Instance.Select<WorkTeamModel>().Where(a => a.Id == id).ToOne();
        }

        /// <summary>Deletes the product with this code, or every product when the code is empty.</summary>
        public int DeleteProduct(string id)
        {
            return Program.Manager.Delete<ProductModel>(a => id == string.Empty || a.Id == id);
        }

        /// <summary>Deletes the team with this code, or every team when the code is empty.</summary>
        public int DeleteWorkTeam(string id)
        {
            return Program.Manager.Delete<WorkTeamModel>(a => id == string.Empty || a.Id == id);
        }

        public int Insert(List<ProductModel> products)
        {
            return Program.Manager.Insert(products);
        }

        public int Insert(List<WorkTeamModel> teams)
        {
            return Program.Manager.Insert(teams);
        }

        private static void Fill(ComboBox combo, IEnumerable<string> items, int index)
        {
            combo.Items.Clear();
            combo.Items.AddRange(items.ToArray());
            if (index >= 0 && index < combo.Items.Count) { combo.SelectedIndex = index; }
        }
    }
}

namespace HandyProcess.Models
{
    /// <summary>A product: Id is the material code, RelationPackages the packing ratio such as "40:1".</summary>
    [Table(Name = "ProductInfo")]
    public class ProductModel
    {
        [Column(IsPrimary = true)]
        public string Id { get; set; }
        public string Name { get; set; }
        public string RelationPackages { get; set; }
        public string PackageSize { get; set; }
        public string Description { get; set; }
    }

    /// <summary>A work team: Id is the team code.</summary>
    [Table(Name = "WorkTeamInfo")]
    public class WorkTeamModel
    {
        [Column(IsPrimary = true)]
        public string Id { get; set; }
        public string Name { get; set; }
        public string Duration { get; set; }
        public string Member { get; set; }
        public string Description { get; set; }
    }
}
