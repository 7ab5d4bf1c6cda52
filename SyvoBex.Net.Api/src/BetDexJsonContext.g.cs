namespace SyvoBex.Net.Api
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Text.Json;
    using global::System.Text.Json.Serialization;
    using global::System.Text.Json.Serialization.Metadata;

    public partial class BetDexJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        private void ListMarketLiquiditiesSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketLiquidities> value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                MarketLiquiditiesSerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// The JsonTypeInfo for global::System.Collections.Generic.List&lt;global::BetDex.Net.Api.MarketLiquidity&gt;.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketLiquidity>> ListMarketLiquidity
        {
            get => _ListMarketLiquidity ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketLiquidity>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketLiquidity>));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketLiquidity>> Create_ListMarketLiquidity(global::System.Text.Json.JsonSerializerOptions options)
        {
            global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketLiquidity>> info;
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketLiquidity>>(options, out info))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketLiquidity>>
                {
                    ObjectCreator = () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketLiquidity>(),
                    SerializeHandler = ListMarketLiquiditySerializeHandler,
                };

                info = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketLiquidity>, global::SyvoBex.Net.Api.MarketLiquidity>(options, objectInfo);
                info.NumberHandling = null;
            }

            info.OriginatingResolver = this;
            return info;
        }

        private void ListMarketLiquiditySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketLiquidity> value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                MarketLiquiditySerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// The JsonTypeInfo for global::System.Collections.Generic.List&lt;global::BetDex.Net.Api.MarketOutcomeSummary&gt;.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketOutcomeSummary>> ListMarketOutcomeSummary
        {
            get => _ListMarketOutcomeSummary ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketOutcomeSummary>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketOutcomeSummary>));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketOutcomeSummary>> Create_ListMarketOutcomeSummary(global::System.Text.Json.JsonSerializerOptions options)
        {
            global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketOutcomeSummary>> info;
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketOutcomeSummary>>(options, out info))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketOutcomeSummary>>
                {
                    ObjectCreator = () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketOutcomeSummary>(),
                    SerializeHandler = ListMarketOutcomeSummarySerializeHandler,
                };

                info = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketOutcomeSummary>, global::SyvoBex.Net.Api.MarketOutcomeSummary>(options, objectInfo);
                info.NumberHandling = null;
            }

            info.OriginatingResolver = this;
            return info;
        }

        private void ListMarketOutcomeSummarySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketOutcomeSummary> value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                MarketOutcomeSummarySerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// The JsonTypeInfo for global::System.Collections.Generic.List&lt;global::BetDex.Net.Api.MarketPosition&gt;.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketPosition>> ListMarketPosition
        {
            get => _ListMarketPosition ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketPosition>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketPosition>));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketPosition>> Create_ListMarketPosition(global::System.Text.Json.JsonSerializerOptions options)
        {
            global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketPosition>> info;
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketPosition>>(options, out info))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketPosition>>
                {
                    ObjectCreator = () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketPosition>(),
                    SerializeHandler = ListMarketPositionSerializeHandler,
                };

                info = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketPosition>, global::SyvoBex.Net.Api.MarketPosition>(options, objectInfo);
                info.NumberHandling = null;
            }

            info.OriginatingResolver = this;
            return info;
        }

        private void ListMarketPositionSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketPosition> value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                MarketPositionSerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// The JsonTypeInfo for global::System.Collections.Generic.List&lt;global::BetDex.Net.Api.MarketPriceLadder&gt;.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketPriceLadder>> ListMarketPriceLadder
        {
            get => _ListMarketPriceLadder ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketPriceLadder>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketPriceLadder>));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketPriceLadder>> Create_ListMarketPriceLadder(global::System.Text.Json.JsonSerializerOptions options)
        {
            global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketPriceLadder>> info;
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketPriceLadder>>(options, out info))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketPriceLadder>>
                {
                    ObjectCreator = () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketPriceLadder>(),
                    SerializeHandler = ListMarketPriceLadderSerializeHandler,
                };

                info = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketPriceLadder>, global::SyvoBex.Net.Api.MarketPriceLadder>(options, objectInfo);
                info.NumberHandling = null;
            }

            info.OriginatingResolver = this;
            return info;
        }

        private void ListMarketPriceLadderSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketPriceLadder> value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                MarketPriceLadderSerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// The JsonTypeInfo for global::System.Collections.Generic.List&lt;global::BetDex.Net.Api.MarketSummary&gt;.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketSummary>> ListMarketSummary
        {
            get => _ListMarketSummary ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketSummary>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketSummary>));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketSummary>> Create_ListMarketSummary(global::System.Text.Json.JsonSerializerOptions options)
        {
            global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketSummary>> info;
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketSummary>>(options, out info))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketSummary>>
                {
                    ObjectCreator = () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketSummary>(),
                    SerializeHandler = ListMarketSummarySerializeHandler,
                };

                info = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketSummary>, global::SyvoBex.Net.Api.MarketSummary>(options, objectInfo);
                info.NumberHandling = null;
            }

            info.OriginatingResolver = this;
            return info;
        }

        private void ListMarketSummarySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketSummary> value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                MarketSummarySerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// The JsonTypeInfo for global::System.Collections.Generic.List&lt;global::BetDex.Net.Api.MarketTypeSummary&gt;.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketTypeSummary>> ListMarketTypeSummary
        {
            get => _ListMarketTypeSummary ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketTypeSummary>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketTypeSummary>));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketTypeSummary>> Create_ListMarketTypeSummary(global::System.Text.Json.JsonSerializerOptions options)
        {
            global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketTypeSummary>> info;
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketTypeSummary>>(options, out info))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketTypeSummary>>
                {
                    ObjectCreator = () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketTypeSummary>(),
                    SerializeHandler = ListMarketTypeSummarySerializeHandler,
                };

                info = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketTypeSummary>, global::SyvoBex.Net.Api.MarketTypeSummary>(options, objectInfo);
                info.NumberHandling = null;
            }

            info.OriginatingResolver = this;
            return info;
        }

        private void ListMarketTypeSummarySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.MarketTypeSummary> value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                MarketTypeSummarySerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// The JsonTypeInfo for global::System.Collections.Generic.List&lt;global::BetDex.Net.Api.Order&gt;.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Order>> ListOrder
        {
            get => _ListOrder ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Order>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Order>));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Order>> Create_ListOrder(global::System.Text.Json.JsonSerializerOptions options)
        {
            global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Order>> info;
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Order>>(options, out info))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Order>>
                {
                    ObjectCreator = () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Order>(),
                    SerializeHandler = ListOrderSerializeHandler,
                };

                info = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Order>, global::SyvoBex.Net.Api.Order>(options, objectInfo);
                info.NumberHandling = null;
            }

            info.OriginatingResolver = this;
            return info;
        }

        private void ListOrderSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Order> value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                OrderSerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// The JsonTypeInfo for global::System.Collections.Generic.List&lt;global::BetDex.Net.Api.OrderSummary&gt;.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.OrderSummary>> ListOrderSummary
        {
            get => _ListOrderSummary ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.OrderSummary>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.OrderSummary>));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.OrderSummary>> Create_ListOrderSummary(global::System.Text.Json.JsonSerializerOptions options)
        {
            global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.OrderSummary>> info;
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.OrderSummary>>(options, out info))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.OrderSummary>>
                {
                    ObjectCreator = () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.OrderSummary>(),
                    SerializeHandler = ListOrderSummarySerializeHandler,
                };

                info = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.OrderSummary>, global::SyvoBex.Net.Api.OrderSummary>(options, objectInfo);
                info.NumberHandling = null;
            }

            info.OriginatingResolver = this;
            return info;
        }

        private void ListOrderSummarySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.OrderSummary> value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                OrderSummarySerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// The JsonTypeInfo for global::System.Collections.Generic.List&lt;global::BetDex.Net.Api.ParticipantSummary&gt;.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ParticipantSummary>> ListParticipantSummary
        {
            get => _ListParticipantSummary ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ParticipantSummary>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ParticipantSummary>));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ParticipantSummary>> Create_ListParticipantSummary(global::System.Text.Json.JsonSerializerOptions options)
        {
            global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ParticipantSummary>> info;
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ParticipantSummary>>(options, out info))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ParticipantSummary>>
                {
                    ObjectCreator = () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ParticipantSummary>(),
                    SerializeHandler = ListParticipantSummarySerializeHandler,
                };

                info = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ParticipantSummary>, global::SyvoBex.Net.Api.ParticipantSummary>(options, objectInfo);
                info.NumberHandling = null;
            }

            info.OriginatingResolver = this;
            return info;
        }

        private void ListParticipantSummarySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.ParticipantSummary> value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                ParticipantSummarySerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// The JsonTypeInfo for global::System.Collections.Generic.List&lt;global::BetDex.Net.Api.Session&gt;.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Session>> ListSession
        {
            get => _ListSession ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Session>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Session>));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Session>> Create_ListSession(global::System.Text.Json.JsonSerializerOptions options)
        {
            global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Session>> info;
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Session>>(options, out info))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Session>>
                {
                    ObjectCreator = () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Session>(),
                    SerializeHandler = ListSessionSerializeHandler,
                };

                info = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Session>, global::SyvoBex.Net.Api.Session>(options, objectInfo);
                info.NumberHandling = null;
            }

            info.OriginatingResolver = this;
            return info;
        }

        private void ListSessionSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.Session> value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                SessionSerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// The JsonTypeInfo for global::System.Collections.Generic.List&lt;global::BetDex.Net.Api.SubcategorySummary&gt;.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummary>> ListSubcategorySummary
        {
            get => _ListSubcategorySummary ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummary>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummary>));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummary>> Create_ListSubcategorySummary(global::System.Text.Json.JsonSerializerOptions options)
        {
            global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummary>> info;
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummary>>(options, out info))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummary>>
                {
                    ObjectCreator = () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummary>(),
                    SerializeHandler = ListSubcategorySummarySerializeHandler,
                };

                info = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummary>, global::SyvoBex.Net.Api.SubcategorySummary>(options, objectInfo);
                info.NumberHandling = null;
            }

            info.OriginatingResolver = this;
            return info;
        }

        private void ListSubcategorySummarySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummary> value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                SubcategorySummarySerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }

        /// <summary>
        /// The JsonTypeInfo for global::System.Collections.Generic.List&lt;global::BetDex.Net.Api.SubcategorySummaryWithDates&gt;.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummaryWithDates>> ListSubcategorySummaryWithDates
        {
            get => _ListSubcategorySummaryWithDates ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummaryWithDates>>)Options.GetTypeInfo(typeof(global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummaryWithDates>));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummaryWithDates>> Create_ListSubcategorySummaryWithDates(global::System.Text.Json.JsonSerializerOptions options)
        {
            global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummaryWithDates>> info;
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummaryWithDates>>(options, out info))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonCollectionInfoValues<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummaryWithDates>>
                {
                    ObjectCreator = () => new global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummaryWithDates>(),
                    SerializeHandler = ListSubcategorySummaryWithDatesSerializeHandler,
                };

                info = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateListInfo<global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummaryWithDates>, global::SyvoBex.Net.Api.SubcategorySummaryWithDates>(options, objectInfo);
                info.NumberHandling = null;
            }

            info.OriginatingResolver = this;
            return info;
        }

        private void ListSubcategorySummaryWithDatesSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::System.Collections.Generic.List<global::SyvoBex.Net.Api.SubcategorySummaryWithDates> value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartArray();
            for (int i = 0; i < value.Count; i++)
            {
                SubcategorySummaryWithDatesSerializeHandler(writer, value[i]);
            }
            writer.WriteEndArray();
        }
    }
}
