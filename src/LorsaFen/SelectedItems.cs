using System.IO;

namespace LorsaFen
{
    class SelectedItems
    {
        public SelectedItems(LorsaFenForm MainForm)
        {
            var selectedItemsFile = "./SelectedItems.txt";
            if (!File.Exists(selectedItemsFile)) return;
            var newItems = File.ReadAllLines(selectedItemsFile);
            foreach (var item in newItems)
            {
                MainForm.ListView2.Items.Add(item);
                MainForm.List.Add(item);
            }
        }

    }
}
