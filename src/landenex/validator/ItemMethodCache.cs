/*
 * Links attribute keys to item setters by reflection and applies them. ItemMethodCache scans five
 * item classes once, in its static constructor, for public instance methods whose name starts with
 * set and that take one parameter of a supported type. ItemMethodShortcutTable's static
 * constructor then maps, per item class, each attribute key to a MethodData holding the cached
 * setter, a required flag, optional bounds and an optional exchanger; it resolves setters through
 * ItemMethodUtil.getMethod, so it relies on the cache. invokeAll walks the table for an item's
 * runtime type, reads and converts each attribute with ItemMethodUtil.getMethodParameter, reports
 * missing required values and conversion failures to the collector, and invokes the setter for
 * every non-null value.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using landenex.ooxlib.compat;
using landenex.validator.item.impl;
using landenex.validator.message;
using landenex.validator.landenex;

namespace landenex.validator
{

    sealed class ItemMethodCache
    {

        /// <summary>
        /// Keyed by item class, then by setter name; filled only in the static constructor and read
        /// through getMethod. Overloads are not kept apart: two qualifying setters with the same
        /// name would make Add throw and fail type initialization.
        /// </summary>
        public readonly static Dictionary<Type, Dictionary<string, MethodInfo>> mainMap = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        static ItemMethodCache()
        {
            // Only these classes are scanned; getMethod for any other type throws
            // KeyNotFoundException.
            var itemClassList = new List<Type>() {
                                     typeof(ListItemImpl),
                                     typeof(RecordItemImpl),
                                     typeof(TextItemImpl),
                                     typeof(ImageItemImpl),
                                     typeof(BarcodeItemImpl),
                                  };

            foreach (Type itemClass in itemClassList)
            {
                var subMap = new Dictionary<string, MethodInfo>();

                // GetMethods returns public methods including inherited ones, so setters declared
                // on a base item class are cached for each class listed.
                foreach (MethodInfo methodInfo in itemClass.GetMethods())
                {
                    if (methodInfo.IsPublic == false)
                        continue;
                    if (methodInfo.IsStatic)
                        continue;

                    string methodName = methodInfo.Name;

                    // A method such as setName taking one string passes; a getter or a
                    // two-argument setter is skipped.
                    if (methodName.StartsWith("set") == false)
                        continue;

                    var parameters = methodInfo.GetParameters();
                    // The parameter must be one of the types getMethodParameter can produce, so
                    // every cached setter can be fed from an attribute value.
                    if (parameters.Length != 1 || isAcceptableParameterType(parameters[0].ParameterType) == false)
                        continue;

                    subMap.Add(methodName, methodInfo);
                }

                mainMap.Add(itemClass, subMap);
            }
        }

        static bool isAcceptableParameterType(Type type)
        {
            // These are the same types that ItemMethodUtil.getMethodParameter has branches for; a
            // type accepted here without a branch there would make that method throw
            // AssertionError. Any enum qualifies, whatever its members.
            return type == typeof(string)
                    || type == typeof(int)
                    || type == typeof(long)
                    || type == typeof(double)
                    || type == typeof(bool)
                    || type == typeof(NexColor)
                    || type.IsEnum;
        }

        private ItemMethodCache()
        {
        }

        /// <summary>
        /// Returns null when the class has no qualifying setter of that name, but throws
        /// KeyNotFoundException when the class itself was not scanned.
        /// </summary>
        public static MethodInfo getMethod(Type itemClass, string methodName)
        {
            Dictionary<string, MethodInfo> subMap = mainMap[itemClass];
            if (subMap.ContainsKey(methodName) == false)
                return null;

            return subMap[methodName];
        }
    }




    /// <summary>
    /// <ul>
    /// <li>属性名ショートカットを処理するクラスです。
    /// <li><b><c>invokeAll</c></b> が起点。
    /// <li>属性とアイテムのメソッドをリフレクションで結びつける。
    /// </ul>
    /// </summary>
    public sealed class ItemMethodShortcutTable
    {

        private readonly static NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();



        /// <summary>
        /// Converts a value read from the attributes as one type into the value the setter
        /// receives, for keys whose attribute type differs from the setter's parameter.
        /// </summary>
        private interface IFExchanger
        {
            Object exchange(Object param);
        }

        private class StretchExchanger : IFExchanger
        {
            public Object exchange(Object param)
            {
                // The parameter must be a boxed Def.Stretch; invokeAll ensures this by reading the
                // attribute as the class given to withExchanger, which for stretch is Def.Stretch.
                return StretchExtension.toItemEnumValue((Def.Stretch)param);
            }
        }




        /// <summary>
        /// <c>Attrs.getAsEnum2(key, enumClass)</c> をコールするために属性値のクラスが必要。
        /// </summary>
        sealed class MethodData
        {
            private MethodInfo method;
            private bool required;
            /// <summary>
            /// When upper is null getMethodParameter reads the value without a range; when upper is
            /// set, lower must be set too, since the int branch casts lower directly.
            /// </summary>
            private long? lower;
            private long? upper;
            /// <summary>
            /// Both stay null unless withExchanger is called; a non-null exchanger makes invokeAll
            /// read the attribute as exchangeClass instead of the setter's parameter type.
            /// </summary>
            private IFExchanger exchanger;
            private Type exchangeClass;

            public MethodData(MethodInfo method, bool required, long? lower, long? upper)
            {
                this.method = method;
                this.required = required;
                this.lower = lower;
                this.upper = upper;
            }

            public static MethodData createInstance(Type itemClass, string methodName)
            {
                // getMethod returns null for a name that is not a cached setter, and invokeAll
                // dereferences the method, so every name registered below must be a qualifying
                // setter of that class.
                return new MethodData(ItemMethodUtil.getMethod(itemClass, methodName), false, null, null);
            }

            public static MethodData createInstance(Type itemClass, string methodName, bool required)
            {
                return new MethodData(ItemMethodUtil.getMethod(itemClass, methodName), required, null, null);
            }

            public static MethodData createInstance(Type itemClass, string methodName, long? lower, long? upper)
            {
                return new MethodData(ItemMethodUtil.getMethod(itemClass, methodName), false, lower, upper);
            }

            public static MethodData createInstance(Type itemClass, string methodName, long? lower, long? upper, bool required)
            {
                return new MethodData(ItemMethodUtil.getMethod(itemClass, methodName), required, lower, upper);
            }

            public MethodInfo getMethod()
            {
                return method;
            }

            public bool isRequired()
            {
                return required;
            }

            public long? getLower()
            {
                return lower;
            }

            public long? getUpper()
            {
                return upper;
            }

            /// <summary>
            /// Mutates this instance and returns it, so it can be chained onto createInstance while
            /// the table is built.
            /// </summary>
            public MethodData withExchanger(Type exchangeClass, IFExchanger exchanger)
            {
                this.exchanger = exchanger;
                this.exchangeClass = exchangeClass;
                return this;
            }

            public IFExchanger getExchanger()
            {
                return exchanger;
            }

            public Type getExchangeClass()
            {
                return exchangeClass;
            }
        }

        /// <summary>
        /// Keyed by exact item class; invokeAll looks up itm.GetType(), so only the five classes
        /// registered below have key tables.
        /// </summary>
        private static LinkedHashMap<Type, Dictionary<string, MethodData>> mainMap = new LinkedHashMap<Type, Dictionary<string, MethodData>>();

        static ItemMethodShortcutTable()
        {
            Type listItemType = typeof(ListItemImpl);
            Dictionary<string, MethodData> listItemMethods = new Dictionary<string, MethodData>();
            // _HIDDEN_name is registered as required for every item class, so an item whose
            // _HIDDEN_name value is missing or empty gets P2.RequiredAttributeNotFound.
            listItemMethods.Add("_HIDDEN_name", MethodData.createInstance(listItemType, "setName", true));
            mainMap.Add(listItemType, listItemMethods);

            Type recordItemType = typeof(RecordItemImpl);
            Dictionary<string, MethodData> recordItemMethods = new Dictionary<string, MethodData>();
            recordItemMethods.Add("_HIDDEN_name", MethodData.createInstance(recordItemType, "setName", true));
            mainMap.Add(recordItemType, recordItemMethods);

            Type textItemType = typeof(TextItemImpl);
            Dictionary<string, MethodData> textItemMethods = new Dictionary<string, MethodData>();
            textItemMethods.Add("_HIDDEN_name", MethodData.createInstance(textItemType, "setName", true));
            // Text, image and barcode items also require value; the two formula keys are optional
            // and have no bounds.
            textItemMethods.Add("value", MethodData.createInstance(textItemType, "setValue", true));
            textItemMethods.Add("calcFormula", MethodData.createInstance(textItemType, "setFieldCalcFormula"));
            textItemMethods.Add("editFormula", MethodData.createInstance(textItemType, "setFieldEditFormula"));
            mainMap.Add(textItemType, textItemMethods);

            Type imageItemType = typeof(ImageItemImpl);
            Dictionary<string, MethodData> imageItemMethods = new Dictionary<string, MethodData>();
            imageItemMethods.Add("_HIDDEN_name", MethodData.createInstance(imageItemType, "setName", true));
            imageItemMethods.Add("value", MethodData.createInstance(imageItemType, "setValue", true));
            imageItemMethods.Add("calcFormula", MethodData.createInstance(imageItemType, "setFieldCalcFormula"));
            imageItemMethods.Add("editFormula", MethodData.createInstance(imageItemType, "setFieldEditFormula"));
            // stretch is read as Def.Stretch and converted by StretchExchanger before setImageFit
            // receives it.
            imageItemMethods.Add("stretch", MethodData.createInstance(imageItemType, "setImageFit").withExchanger(typeof(Def.Stretch), new StretchExchanger()));
            // Width and height carry Def.LOWER_WIDTH_HEIGHT and Def.UPPER_WIDTH_HEIGHT as bounds,
            // which getMethodParameter passes to the Attrs getter for the setter's numeric type.
            imageItemMethods.Add("width", MethodData.createInstance(imageItemType, "setWidth", Def.LOWER_WIDTH_HEIGHT, Def.UPPER_WIDTH_HEIGHT));
            imageItemMethods.Add("height", MethodData.createInstance(imageItemType, "setHeight", Def.LOWER_WIDTH_HEIGHT, Def.UPPER_WIDTH_HEIGHT));
            mainMap.Add(imageItemType, imageItemMethods);

            Type barcodeItemType = typeof(BarcodeItemImpl);
            Dictionary<string, MethodData> barcodeItemMethods = new Dictionary<string, MethodData>();
            barcodeItemMethods.Add("_HIDDEN_name", MethodData.createInstance(barcodeItemType, "setName", true));
            barcodeItemMethods.Add("value", MethodData.createInstance(barcodeItemType, "setValue", true));
            barcodeItemMethods.Add("calcFormula", MethodData.createInstance(barcodeItemType, "setFieldCalcFormula"));
            barcodeItemMethods.Add("editFormula", MethodData.createInstance(barcodeItemType, "setFieldEditFormula"));

            barcodeItemMethods.Add("symbol", MethodData.createInstance(barcodeItemType, "setBarcodeSymbology"));

            barcodeItemMethods.Add("primPrint", MethodData.createInstance(barcodeItemType, "setReadablePrimaryPrint"));

            barcodeItemMethods.Add("linearDesignMode", MethodData.createInstance(barcodeItemType, "setLinearDesignMode"));
            barcodeItemMethods.Add("qrDesignMode", MethodData.createInstance(barcodeItemType, "setQRDesignMode"));

            barcodeItemMethods.Add("narrowW", MethodData.createInstance(barcodeItemType, "setLinearNarrowWidth", Def.LOWER_BARCODE_ELEMENT_SIZE, Def.UPPER_BARCODE_ELEMENT_SIZE));
            barcodeItemMethods.Add("wideW", MethodData.createInstance(barcodeItemType, "setLinearWideWidth", Def.LOWER_BARCODE_ELEMENT_SIZE, Def.UPPER_BARCODE_ELEMENT_SIZE));
            barcodeItemMethods.Add("addon", MethodData.createInstance(barcodeItemType, "setLinearEanUpcAddonType"));
            barcodeItemMethods.Add("appendCD", MethodData.createInstance(barcodeItemType, "setLinearAppendCheckDigit"));

            barcodeItemMethods.Add("qrErrorCorrectionLevel", MethodData.createInstance(barcodeItemType, "setQRErrorCorrectionLevel"));
            // qrVersion is the one entry with literal bounds, 0 and 40, passed as long values;
            // they take effect only if setQRVersion takes int, long or double, the only branches
            // that use bounds.
            barcodeItemMethods.Add("qrVersion", MethodData.createInstance(barcodeItemType, "setQRVersion", 0, 40));
            barcodeItemMethods.Add("cellSz", MethodData.createInstance(barcodeItemType, "setQRCellSize", Def.LOWER_BARCODE_ELEMENT_SIZE, Def.UPPER_BARCODE_ELEMENT_SIZE));

            barcodeItemMethods.Add("useFunction", MethodData.createInstance(barcodeItemType, "setBarcodeUseFunction"));

            barcodeItemMethods.Add("width", MethodData.createInstance(barcodeItemType, "setWidth", Def.LOWER_WIDTH_HEIGHT, Def.UPPER_WIDTH_HEIGHT));
            barcodeItemMethods.Add("height", MethodData.createInstance(barcodeItemType, "setHeight", Def.LOWER_WIDTH_HEIGHT, Def.UPPER_WIDTH_HEIGHT));
            barcodeItemMethods.Add("color", MethodData.createInstance(barcodeItemType, "setFillColor"));
            mainMap.Add(barcodeItemType, barcodeItemMethods);
        }

        private ItemMethodShortcutTable()
        {
        }





        /// <summary>
        /// Exposes the accepted keys of one item class as the live key view of that class's
        /// dictionary.
        /// </summary>
        public static ICollection<string> getAttributeKeySet(Type itemClass)
        {
            return mainMap[itemClass].Keys;
        }




        public static void invokeAll(ItemImpl itm, Attrs attrs, ICollection<DocxFcMsgObject> collector)
        {

            // Looks up by runtime type, so itm must be an instance of one of the five registered
            // classes, not a subclass.
            var itrMethodData = mainMap[itm.GetType()].GetEnumerator();

            while (itrMethodData.MoveNext())
            {
                KeyValuePair<String, MethodData> pair = itrMethodData.Current;

                String key = pair.Key;
                MethodData pairValue = pair.Value;

                MethodInfo method = pairValue.getMethod();
                bool required = pairValue.isRequired();
                long? lower = pairValue.getLower();
                long? upper = pairValue.getUpper();
                IFExchanger exchanger = pairValue.getExchanger();
                // Without an exchanger the attribute is read as the setter's own parameter type;
                // with one it is read as the exchange class, for example stretch as Def.Stretch.
                Type clazz2Get;
                if (exchanger == null)
                {
                    clazz2Get = method.GetParameters()[0].ParameterType;
                }
                else
                {
                    clazz2Get = pairValue.getExchangeClass();
                }

                Object param = null;

                try
                {
                    // When this throws ThrowableMessage, the required check below is skipped, only
                    // the carried message is collected, and param stays null so no setter is
                    // called.
                    param = ItemMethodUtil.getMethodParameter(attrs, key, clazz2Get, lower, upper);

                    if (required)
                    {
                        // An empty string counts as missing for required keys, so an empty value
                        // on a text item is reported; for non-string types only null counts.
                        if (param == null || (param is string && ((string)param).Length == 0))
                        {
                            collector.Add(new DocxFcMsgObject("P2.RequiredAttributeNotFound", attrs.getName(), key)
                                                    .withSomething(attrs, key, attrs.getAsString(key)));
                        }
                    }
                }
                catch (ThrowableMessage e)
                {
                    // The carried message object is cast to DocxFcMsgObject, so any
                    // ThrowableMessage reaching here must carry that type or the cast throws
                    // InvalidCastException.
                    collector.Add((DocxFcMsgObject)e.getMsgObject());
                }

                // The converted value is traced and then passed to the item's setter.
                if (param != null)
                {
                    // A null param skips the setter entirely, so an absent optional attribute
                    // leaves the item as it was.
                    Object setterArgument;

                    if (exchanger == null)
                    {
                        setterArgument = param;
                    }
                    else
                    {
                        setterArgument = exchanger.exchange(param);
                    }

                    if (log.IsTraceEnabled)
                    {
                        // A null or empty item name is logged as name=[]; this whole block runs
                        // only when trace logging is on.
                        String name = (itm.getName() == null || itm.getName().Length == 0) ? "" : itm.getName();
                        String nameText = string.Format(" name=[{0}]", name);
                        log.Trace(string.Format("Invoke {0}#{1}({2}){3}", itm.GetType().Name, method.Name, setterArgument.ToString(), nameText));
                    }

                    // Exceptions thrown by the setter come back wrapped in
                    // TargetInvocationException and are not caught here, so they end invokeAll and
                    // the remaining keys are not bound.
                    method.Invoke(itm, new Object[] { setterArgument });
                }
            }
        }

    }
}
