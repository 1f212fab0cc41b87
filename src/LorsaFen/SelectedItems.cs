using System.IO;

namespace LorsaFen
{
    class SelectedItems
    {
        public SelectedItems(LorsaFenForm MainForm)
        {
            var isFolder = "./SelectedItems.txt";
            if (!File.Exists(isFolder)) return;
            var newItems = File.ReadAllLines(isFolder);
            foreach (var item in newItems)
            {
                MainForm.ListView2.Items.Add(item);
                MainForm.List.Add(item);
            }
        }

    }
}
