/*
 * Tests for the invoices list that the main window opens for an Origen and an RFC. They cover the
 * columns and formats shown, the message given when a project is missing, and the Excel export. A
 * theory runs T-SQL batches through SqlHelper.ExecuteDatatable, each checking one mapping the
 * list's query depends on.
 */
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.DataAccess;
using MiniExcelLibs;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace BlackListsNET.Tests
{
    /// <summary>The invoices screen and the T-SQL mapping that its query rests on.</summary>
    public class InvoicesTests : Desktop
    {
        [Fact]
        public void ListsTheInvoicesOfTheRFCInTheGroupsProjects()
        {
            Forms.InvoicesPaymentsForm form = Open("Proveedores", "PRO990101XY1");
            // Rows sorts the values, so each expected array is in sorted order, not grid order.
            Assert.Equal(new[] { "AAAAAAAA-0000-0000-0000-000000000001", "AAAAAAAA-0000-0000-0000-000000000002" }, Rows(form, "UUID"));
            Assert.Equal(new[] { "1", "2" }, Rows(form, "Project"));
            // Project is loaded with the rows but hidden; the export test relies on this too.
            Assert.False(Grid(form).Columns["Project"].Visible);
            Assert.Equal(new[] { "$1,160.00", "$2,220.00" }, Rows(form, "TOTAL"));
            // Concepts are joined with " | ", built by the STUFF and FOR XML PATH pattern that the
            // third InlineData checks.
            Assert.Equal(new[] { "| Acero", "| Tornillos | Tuercas" }, Rows(form, "Conceptos"));
            Assert.Equal(new[] { "0.00", "100.00" }, Rows(form, "ISR"));
            Assert.Equal(new[] { "0.00", "106.67" }, Rows(form, "IVA_RETENIDO"));
            Assert.Equal(new[] { "30.00", "80.00" }, Rows(form, "IEPS"));
            Assert.Equal(new[] { "0.00", "160.00" }, Rows(form, "IVA_TRASLADADO"));

            form = Open("Clientes", "PRO990101XY1");
            Assert.Equal(new[] { "AAAAAAAA-0000-0000-0000-000000000004" }, Rows(form, "UUID"));
            Assert.Equal(new[] { "CANCELADO" }, Rows(form, "CANCELADO"));

            // An RFC with no invoices opens the screen with an empty grid rather than a message.
            Assert.Empty(Rows(Open("Proveedores", "NOE010101XX1"), "UUID"));
        }

        [Fact]
        public void AProjectMissingFromProjectsSysGivesAMessage()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "blacklists-hub")).FullName;
            // Writes a hub file in the current directory that assigns the group RFC to project 99.
            File.WriteAllText(Path.Combine(folder, "MultiEmpresaConfigHUB.xml"), "<miDataSet><Proyecto><RFC>GOR010101AB1</RFC><ProjectId>99</ProjectId></Proyecto></miDataSet>");
            Environment.CurrentDirectory = folder;
            try
            {
                Forms.InvoicesPaymentsForm form = null;
                // Opening gives exactly one message box and leaves the grid with no DataSource.
                Assert.Equal(1, Answer(() => form = Open("Proveedores", "PRO990101XY1")));
                Assert.Null(Grid(form).DataSource);
            }
            finally
            {
                // Restores the working directory, so later tests do not pick up this folder's hub
                // file.
                Environment.CurrentDirectory = Bin;
            }
        }

        [Fact]
        public void ExportarExcelWritesTheShownRows()
        {
            Forms.InvoicesPaymentsForm form = Open("Proveedores", "PRO990101XY1");
            Click(form, "Exportar Excel");
            // The export hands the .xlsx path to the opener; MiniExcel reads it back, with the
            // first row as headers.
            List<IDictionary<string, object>> rows = MiniExcel.Query(WaitOpened(".xlsx"), true).Cast<IDictionary<string, object>>().ToList();
            Assert.Equal(new[] { "101", "900" }, rows.Select(r => r["FOLIO"].ToString()).OrderBy(v => v));
            // The hidden Project column is left out, because the export writes only visible bound
            // columns.
            Assert.False(rows[0].ContainsKey("Project"));
        }

        [Theory]
        [InlineData("Declare @v Varchar(10) set @v = (select 'abc') exec('select LEN('''+@v+''') as n')", "3")]
        [InlineData("select 'x' as c into #t; select ISNULL(null, c) from #t drop table #t", "x")]
        [InlineData("select STUFF(( SELECT ' | '+des_bloq FROM [bl_ebook1].[dbo].dbConf_Bloq FOR XML PATH('') ),1,1,'') as c", "| GCOMPROBANTESATENC")]
        [InlineData("select 1 as n UNION select 2 as n", "1,2")]
        public void TSqlBatchGivesTheRowsOfItsLastStatement(string sql, string rows)
        {
            DataTable result = SqlHelper.ExecuteDatatable(sql, GLOBAL.CONFIG.SystemConnectionString);
            // Joins the first column of every row with commas, for example "1,2".
            Assert.Equal(rows, string.Join(",", result.Rows.Cast<DataRow>().Select(r => r[0])));
        }
    }
}
