// The game's namespaces that the scripts import but hold nothing that they use.
namespace com.tt.localization { }
namespace Think.Log { }
namespace com.think.scene.map { }
namespace com.think.data.map { }
namespace com.think.res.resource { }
namespace com.think.scene.generalStar { }
