using Dock.Serializer.SystemTextJson;

// Turns on Dock.Serializer.SystemTextJson's generator: it finds every dock and panel type of the
// program and writes DockSystemTextJsonGenerated, the serializer LayoutStore saves layouts with.
[assembly: DockJsonSourceGeneration]
