// Tests that MaintenanceDialog returns the note, formula and workflow edited in its controls, and that Mainten_definition writes and reads them back.
using System.Collections;
using System.Windows.Forms;
using csUnit;
using GeneralApp;
using MaintenanceApp;

/// <summary>
/// Loads the shipped definitions into a bare grid and opens MaintenanceDialog on row 0, then edits
/// its note, formula and workflow controls. It checks that the extracted MDefData carries the edits
/// while the row's other fields stay as shipped, and that writeDef followed by GetDefByID returns
/// the same values.
/// </summary>
[TestFixture]
public class MaintenanceDialog_tests
{
    [Test]
    public void edit_note_formula_workflow()
    {
        Dialogs.NewInstallation();
        Form form = new Form();
        DataGridView grid = new DataGridView();
        form.Controls.Add(grid);
        grid.BindingContext = new BindingContext();   // the grid needs a binding context to have rows
        Mainten_definition mdefinition = new Mainten_definition(Tools.xmlpath_Maintenance_definition(),
            Tools.xsdpath_Maintenance_definition(), grid, new Hashtable(), new FileLogger(LogType.ERROR, Tools.datapath()));

        // Row 0 must be the ZenlelioMaintenance definition, as the checks on the extracted data
        // show.
        MaintenanceDialog diag = new MaintenanceDialog(grid.Rows[0], new Hashtable(), new FileData.CMM(new FileLogger(LogType.ERROR, Tools.datapath())),
            System.Globalization.CultureInfo.InvariantCulture);
        ((TextBox)diag.Controls.Find("txt_note", true)[0]).Text = "new note";
        Control formula = diag.Controls.Find("expr_formula", true)[0];
        TextBox formulatext = (TextBox)formula.Controls.Find("txtbox_Formula", true)[0];
        formulatext.Text = "[PROBINGS] /";
        // An incomplete formula makes the editor's Value() null; the complete formula typed next
        // is what the extraction returns.
        Assert.Equals(null, ((ExpressionEdit)formula).Value());
        formulatext.Text = "[PROBINGS] / 1000";
        ((ComboBox)diag.Controls.Find("cmb_workflow", true)[0]).SelectedItem = "EMAIL";

        MDefData edited = diag.extrakt_mdefstructFromDialog();
        Assert.Equals("new note", edited.Note);
        Assert.Equals("[PROBINGS] / 1000", edited.Formula);
        Assert.Equals("EMAIL", edited.Workflow);
        Assert.Equals("ZenlelioMaintenance", edited.MaintenID);
        Assert.Equals("Zenlelio", edited.Domain);
        Assert.Equals("Interval", edited.FormulaType);
        // Fields not touched in the dialog keep the shipped definition's values, with NoChangeDays
        // and Active held as strings.
        Assert.Equals("56", edited.NoChangeDays);
        Assert.Equals("All", edited.CMMType);
        Assert.Equals("true", edited.Active);
        Assert.Equals("Zenlelio Wartung", edited.Names["german"]);

        mdefinition.writeDef(edited);
        MDefData read = mdefinition.GetDefByID("ZenlelioMaintenance");
        Assert.Equals("new note", read.Note);
        Assert.Equals("[PROBINGS] / 1000", read.Formula);
        Assert.Equals("EMAIL", read.Workflow);
        // The next-action formula is not edited, so it only has to survive the write and read
        // unchanged.
        Assert.Equals(edited.nextactionFormula, read.nextactionFormula);
        Assert.Equals("Zenlelio Wartung", read.Names["german"]);
        diag.Dispose();
        form.Dispose();
    }
}
