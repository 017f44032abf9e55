/*
 * Maps the dbo.MVCRoute and dbo.MVCRouteParams tables as LINQ to SQL entities joined one-to-many
 * on routeID. Every column setter compares before writing, raises PropertyChanging, stores the
 * value, then raises PropertyChanged, which lets a DataContext track edits. The route's EntitySet
 * callbacks and the param's MVCRoute setter call into each other to keep both sides of the link in
 * step. Written in the right order, that mutual recursion stops after one pass.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace YABE.Models
{
	/// <summary>
	/// One row per route, holding its name, pattern, active flag, sort order and its child
	/// parameter rows.
	/// </summary>
	[Table(Name="dbo.MVCRoute")]
	public class MVCRoute : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// A single static args instance is reused for every PropertyChanging raise, so no object
		/// is allocated per change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _routeID;
		
		private string _routeName;
		
		private string _routePattern;
		
		private bool _routeIsActive;
		
		private int _routeOrder;
		
		private EntitySet<MVCRouteParam> _MVCRouteParams;

		public MVCRoute()
		{
			// The callbacks run whenever a param is added to or removed from this set, so adding a
			// param through the collection also sets that param's MVCRoute back-reference.
			this._MVCRouteParams = new EntitySet<MVCRouteParam>(new Action<MVCRouteParam>(this.attach_MVCRouteParams), new Action<MVCRouteParam>(this.detach_MVCRouteParams));
		}
		
		/// <summary>
		/// Identity primary key filled in by the database; AutoSync.OnInsert reads the generated
		/// value back into the object after an insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_routeID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int routeID
		{
			get
			{
				return this._routeID;
			}
			set
			{
				// Skipping equal values means no change events and no tracked edit when a caller
				// reassigns the same value.
				if ((this._routeID != value))
				{
					// PropertyChanging must fire before the field changes so that a tracker can
					// still see the old value.
					this.SendPropertyChanging();
					this._routeID = value;
					this.SendPropertyChanged("routeID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_routeName", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string routeName
		{
			get
			{
				return this._routeName;
			}
			set
			{
				if ((this._routeName != value))
				{
					this.SendPropertyChanging();
					this._routeName = value;
					this.SendPropertyChanged("routeName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_routePattern", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string routePattern
		{
			get
			{
				return this._routePattern;
			}
			set
			{
				if ((this._routePattern != value))
				{
					this.SendPropertyChanging();
					this._routePattern = value;
					this.SendPropertyChanged("routePattern");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_routeIsActive", DbType="Bit NOT NULL")]
		public bool routeIsActive
		{
			get
			{
				return this._routeIsActive;
			}
			set
			{
				if ((this._routeIsActive != value))
				{
					this.SendPropertyChanging();
					this._routeIsActive = value;
					this.SendPropertyChanged("routeIsActive");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_routeOrder", DbType="Int NOT NULL")]
		public int routeOrder
		{
			get
            {
				return this._routeOrder;
			}
			set
			{
				if ((this._routeOrder != value))
				{
					this.SendPropertyChanging();
					this._routeOrder = value;
					this.SendPropertyChanged("routeOrder");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="MVCRoute_MVCRouteParam", Storage="_MVCRouteParams", ThisKey="routeID", OtherKey="routeID")]
		public EntitySet<MVCRouteParam> MVCRouteParams
		{
			get
			{
				return this._MVCRouteParams;
			}
			set
			{
				// Assign replaces the contents of the existing set rather than the set object, so
				// the attach and detach callbacks wired in the constructor stay in effect.
				this._MVCRouteParams.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Called by the EntitySet when a param is added; the entity counts as changing because its
		/// collection changes.
		/// </summary>
		private void attach_MVCRouteParams(MVCRouteParam entity)
		{
			this.SendPropertyChanging();
			// This runs the param's MVCRoute setter, which also copies this route's routeID into
			// the param's foreign key.
			entity.MVCRoute = this;
		}
		
		private void detach_MVCRouteParams(MVCRouteParam entity)
		{
			this.SendPropertyChanging();
			// Setting null through the setter resets the param's routeID to 0.
			entity.MVCRoute = null;
		}
	}
	
	/// <summary>
	/// One key/value parameter of a route, with a constraint and data type string; routeID is the
	/// foreign key to MVCRoute.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.MVCRouteParams")]
	public class MVCRouteParam : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _paramID;
		
		private int _routeID;
		
		private string _paramKey;
		
		private string _paramValue;
		
		private string _paramConstraint;

        private string _paramDataType;
		
		private EntityRef<MVCRoute> _MVCRoute;

		public MVCRouteParam()
		{
			// A default EntityRef has no loaded or assigned value, which is the state the routeID
			// setter checks.
			this._MVCRoute = default(EntityRef<MVCRoute>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_paramID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int paramID
		{
			get
			{
				return this._paramID;
			}
			set
			{
				if ((this._paramID != value))
				{
					this.SendPropertyChanging();
					this._paramID = value;
					this.SendPropertyChanged("paramID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_routeID", DbType="Int NOT NULL")]
		public int routeID
		{
			get
			{
				return this._routeID;
			}
			set
            {
				if ((this._routeID != value))
				{
					// Once the MVCRoute reference is loaded or assigned, the key can only change
					// through the MVCRoute property; writing routeID directly throws instead.
					if (this._MVCRoute.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._routeID = value;
					this.SendPropertyChanged("routeID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_paramKey", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string paramKey
		{
			get
			{
				return this._paramKey;
			}
			set
			{
				if ((this._paramKey != value))
				{
					this.SendPropertyChanging();
					this._paramKey = value;
					this.SendPropertyChanged("paramKey");
				}
			}
		}
		
		/// <summary>
		/// Unlike the other string columns, paramValue has no CanBeNull=false and its DbType allows
		/// NULL, so null is a valid value here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_paramValue", DbType="VarChar(255)")]
		public string paramValue
		{
			get
			{
				return this._paramValue;
			}
			set
			{
				if ((this._paramValue != value))
				{
					this.SendPropertyChanging();
					this._paramValue = value;
					this.SendPropertyChanged("paramValue");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_paramConstraint", DbType="VarChar(255) NOT NULL", CanBeNull=false)]
		public string paramConstraint
		{
			get
			{
				return this._paramConstraint;
			}
			set
			{
				if ((this._paramConstraint != value))
				{
					this.SendPropertyChanging();
					this._paramConstraint = value;
					this.SendPropertyChanged("paramConstraint");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_paramDataType", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
        public string paramDataType
        {
            get
            {
                return this._paramDataType;
            }
            set
            {
                if ((this._paramDataType != value))
                {
                    this.SendPropertyChanging();
                    this._paramDataType = value;
                    this.SendPropertyChanged("paramDataType");
                }
            }
        }

		/// <summary>
		/// IsForeignKey marks this side as the one holding routeID; the setter below keeps _routeID
		/// equal to the assigned route's key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="MVCRoute_MVCRouteParam", Storage="_MVCRoute", ThisKey="routeID", OtherKey="routeID", IsForeignKey=true)]
		public MVCRoute MVCRoute
		{
			get
			{
				return this._MVCRoute.Entity;
			}
			set
			{
				MVCRoute previousValue = this._MVCRoute.Entity;
				// The second test lets a first assignment proceed even when it repeats the current
				// value, for example null, so the reference becomes marked as assigned.
				if (((previousValue != value) 
							|| (this._MVCRoute.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference before Remove matters: Remove calls detach, which
						// sets MVCRoute to null again, and that inner call finds previous null,
						// value null and an assigned reference, so it does nothing.
						this._MVCRoute.Entity = null;
						previousValue.MVCRouteParams.Remove(this);
					}
					this._MVCRoute.Entity = value;
					if ((value != null))
					{
						// Entity is already set to value here, so when Add calls attach and attach
						// assigns this same route back, the inner setter call sees no change and
						// returns.
						value.MVCRouteParams.Add(this);
						// The field is written directly because the routeID setter would throw now
						// that the reference has a value.
						this._routeID = value.routeID;
					}
					else
					{
						this._routeID = default(int);
					}
					this.SendPropertyChanged("MVCRoute");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
