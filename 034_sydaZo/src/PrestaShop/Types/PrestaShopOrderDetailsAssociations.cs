/*
 * Reads the associations block of an order details XML node and parses only its order_rows child
 * into OrderRows. It writes nothing back, and its hash covers no data.
 */
using System;
using System.Xml;

namespace sydaZo.PrestaShop.Types {
  public class PrestaShopOrderDetailsAssociations : PrestaShopBaseType {
    public readonly PrestaShopOrderRows OrderRows = new PrestaShopOrderRows();

    public PrestaShopOrderDetailsAssociations() : base() { }

    protected override void OnLoadFrom(
      PrestaShopWebService webService,
      Objects.PrestaShopAttribute propAttribute,
      XmlNode readingNode
    ) {
      // Only element children count, matched by lower-cased local name; text nodes and other
      // elements are skipped.
      if (readingNode.HasChildNodes)
        foreach (XmlNode node in readingNode.ChildNodes)
          if (node.NodeType == XmlNodeType.Element)
            switch (node.LocalName.ToLower()) {
              case "order_rows":
                OrderRows.LoadFrom(webService, propAttribute, node); break;
            }
    }

    protected override void OnWriteTo(
      PrestaShopWebService webService,
      Objects.PrestaShopAttribute propAttribute,
      XmlWriter xmlWriter
    ) {
    }

    /// <summary>
    /// No field is fed into the hash, so every instance, whatever rows it loaded, gets the same
    /// value.
    /// </summary>
    public override HashSized ComputeHash() {
      var Result = new HashSized();
      Result.Finish();
      return Result;
    }
  }
}
