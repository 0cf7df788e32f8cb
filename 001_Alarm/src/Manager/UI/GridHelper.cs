using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Windows.Forms;

namespace Manager.UI
{
	/// <summary> GridHelper، ابزار جدول
	/// </summary>
	public class GridHelper
	{
		/// <summary> VertScrollBar، نوار پیمایش عمودی
		/// </summary>
		private static readonly PropertyInfo vertScrollBar;

		static GridHelper()
		{
			// Reads the private VertScrollBar of DataGrid by reflection; SetColumnWidths depends
			// on it not being null.
			vertScrollBar = typeof( DataGrid ).GetProperty( "VertScrollBar", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance );
		}

		/// <summary> Initialize، آماده سازی جدول
		/// </summary>
		public static void Initialize( DataGrid pGrid, Color pOddColor, Color pEvenColor )
		{
			SetColors( pGrid, pOddColor, pEvenColor );
			DataGridTextBoxColumn emptyColumn = new DataGridTextBoxColumn();
			emptyColumn.Width = 0;
			GridColumnStylesCollection columns = pGrid.TableStyles[0].GridColumnStyles;
			// A zero-width, unmapped column is added last once. The width code relies on this
			// trailing column, and SelectRow puts the current cell there.
			if ( columns[columns.Count - 1].MappingName != "" )
			{
				columns.Add( emptyColumn );
			}
			// The same handlers are added on each call, so calling Initialize twice on one grid
			// runs them twice.
			pGrid.CurrentCellChanged += new EventHandler( GridChanged );
			pGrid.Click += new EventHandler( GridChanged );
			pGrid.MouseUp += new MouseEventHandler( GridMouse );
			pGrid.MouseDown += new MouseEventHandler( GridMouse );
		}

		/// <summary> SetColors، رنگ ردیف ها
		/// </summary>
		public static void SetColors( DataGrid pGrid, Color pOddColor, Color pEvenColor )
		{
			pGrid.TableStyles[0].BackColor = pOddColor;
			pGrid.TableStyles[0].AlternatingBackColor = pEvenColor;
		}

		/// <summary> SetColumnWidths، عرض ستون ها
		/// </summary>
		public static void SetColumnWidths( DataGrid pGrid, int[] pWidths )
		{
			// The default fill column is the last real one, just before the zero-width trailing
			// column.
			SetColumnWidths( pGrid, pWidths, pGrid.TableStyles[0].GridColumnStyles.Count - 2 );
		}

		/// <summary> SetColumnWidths، عرض ستون ها
		/// </summary>
		public static void SetColumnWidths( DataGrid pGrid, int[] pWidths, int pFillColumn )
		{
			int total = 0;
			GridColumnStylesCollection columns = pGrid.TableStyles[0].GridColumnStyles;
			// The fill column is clamped so it never becomes the trailing spacer.
			if ( pFillColumn > columns.Count - 2 )
			{
				pFillColumn = columns.Count - 2;
			}
			// The loop stops before the spacer, so pWidths needs one entry per real column; the
			// fill column's entry is read but ignored.
			for ( int index = 0; index < columns.Count - 1; index++ )
			{
				if ( index != pFillColumn )
				{
					columns[index].Width = pWidths[index];
					total += pWidths[index];
				}
			}
			// A fixed 4 pixels is kept for the grid's border, and one more: Mono's grid scrolls the
			// first column out of view when the last column ends right at its edge.
			total += 5;
			ScrollBar scrollBar = (ScrollBar)vertScrollBar.GetValue( pGrid, null );
			// The fill column takes what is left. Example: width 400, fixed columns 100 and 80,
			// row header 20, scrollbar 17 gives 400-185-20-17 = 178. The result can go negative.
			columns[pFillColumn].Width = pGrid.Size.Width - total
				- ( pGrid.TableStyles[0].RowHeadersVisible ? pGrid.TableStyles[0].RowHeaderWidth : 0 )
				- ( scrollBar.Visible ? scrollBar.Width : 0 );
			columns[columns.Count - 1].Width = 0;
		}

		/// <summary> GridChanged، تغییر جدول
		/// </summary>
		public static void GridChanged( object sender, EventArgs e )
		{
			DataGrid grid = (DataGrid)sender;
			// Any click or cell move turns into selecting the whole current row.
			SelectRow( grid, grid.CurrentRowIndex );
		}

		/// <summary> SelectRow، انتخاب ردیف
		/// </summary>
		public static void SelectRow( DataGrid pGrid, int pRow )
		{
			if ( pGrid.DataSource is IList )
			{
				for ( int index = 0; index < ( (IList)pGrid.DataSource ).Count; index++ )
				{
					if ( index == pRow )
					{
						// Setting the current row first makes the new cell land on it; the target
						// is the hidden last column, so no text cell gets an edit caret.
						pGrid.CurrentRowIndex = index;
						try
						{
							pGrid.CurrentCell = new DataGridCell( pGrid.CurrentRowIndex, pGrid.TableStyles[0].GridColumnStyles.Count - 1 );
						}
						catch ( Exception exception )
						{
							// A failed cell move is only logged, so the row is still selected
							// below.
							System.Console.Out.WriteLine( exception );
						}
						pGrid.Select( index );
					}
					else
					{
						// Every other row is cleared, so at most one row stays selected.
						pGrid.UnSelect( index );
					}
				}
			}
		}

		/// <summary> GridMouse، کلیک روی جدول
		/// </summary>
		public static void GridMouse( object sender, MouseEventArgs e )
		{
			DataGrid grid = (DataGrid)sender;
			DataGrid.HitTestInfo hitTest = grid.HitTest( e.X, e.Y );
			// Only a hit on a cell moves the selection; a click on a header or empty space
			// re-selects the current row.
			if ( hitTest.Type.ToString().ToUpper() == "CELL" && hitTest.Row >= 0 )
			{
				SelectRow( grid, hitTest.Row );
			}
			else
			{
				SelectRow( grid, grid.CurrentRowIndex );
			}
		}

		/// <summary> GetCurrent، ردیف جاری
		/// </summary>
		public static object GetCurrent( DataGrid pGrid, object pDefault )
		{
			// Bounds are checked on both sides; -1 or a stale index past the end returns pDefault.
			if ( pGrid.DataSource is IList && ( (IList)pGrid.DataSource ).Count > pGrid.CurrentRowIndex && pGrid.CurrentRowIndex >= 0 )
			{
				IList items = (IList)pGrid.DataSource;
				return items[pGrid.CurrentRowIndex];
			}
			return pDefault;
		}

		/// <summary> SetDataSource، تنظیم داده های جدول
		/// </summary>
		public static void SetDataSource( DataGrid pGrid, IList pItems, object pEmpty )
		{
			int oldCount = pGrid.DataSource is IList ? ( (IList)pGrid.DataSource ).Count : 0;
			int current = pGrid.CurrentRowIndex < 0 ? 0 : pGrid.CurrentRowIndex;
			ArrayList items = new ArrayList( pItems );
			// An empty list gets the placeholder row, so the grid always has a row to style and
			// select.
			if ( items.Count == 0 )
			{
				items.Add( pEmpty );
			}
			pGrid.SetDataBinding( items, "" );
			// The table style is mapped to the runtime type name (ArrayList) so it applies to the
			// new binding.
			pGrid.TableStyles[0].MappingName = pGrid.DataSource.GetType().Name;
			// Selects the first row when the list is empty or has shrunk; otherwise it keeps the
			// old row index.
			SelectRow( pGrid, pItems.Count == 0 || oldCount > items.Count ? 0 : current );
		}

		/// <summary> CreateEmptyType، ساخت نوع خالی با ویژگی های رشته ای
		/// </summary>
		public static Type CreateEmptyType( Type pType )
		{
			AssemblyName assemblyName = new AssemblyName();
			assemblyName.Name = "Empty";
			AssemblyBuilder assemblyBuilder = Thread.GetDomain().DefineDynamicAssembly( assemblyName, AssemblyBuilderAccess.Run );
			ModuleBuilder moduleBuilder = assemblyBuilder.DefineDynamicModule( "Empty" );
			// Each call defines a new dynamic assembly; they are never unloaded.
			TypeBuilder typeBuilder = moduleBuilder.DefineType( "TypeEmptyObject", TypeAttributes.Public );

			ConstructorBuilder constructorBuilder = typeBuilder.DefineConstructor( MethodAttributes.Public, CallingConventions.Standard, new Type[0] );
			ILGenerator constructorGenerator = constructorBuilder.GetILGenerator();
			constructorGenerator.Emit( OpCodes.Ldarg_0 );
			// The constructor only calls object's constructor.
			constructorGenerator.Emit( OpCodes.Call, typeof( object ).GetConstructor( new Type[0] ) );
			constructorGenerator.Emit( OpCodes.Ret );

			MethodBuilder getterBuilder = typeBuilder.DefineMethod( "get_Empty", MethodAttributes.Public, typeof( string ), new Type[0] );
			ILGenerator getterGenerator = getterBuilder.GetILGenerator();
			getterGenerator.Emit( OpCodes.Ldstr, "" );
			getterGenerator.Emit( OpCodes.Ret );

			foreach ( PropertyInfo property in pType.GetProperties() )
			{
				// Every property of pType gets a string property that shares one getter returning
				// "", so a placeholder of this type shows the same columns, all blank.
				PropertyBuilder propertyBuilder = typeBuilder.DefineProperty( property.Name, PropertyAttributes.HasDefault, typeof( string ), new Type[0] );
				propertyBuilder.SetGetMethod( getterBuilder );
			}
			return typeBuilder.CreateType();
		}
	}
}
