// The canvas id has one type, UICanvasManager.CanvasType; these are the other names the files give it.
global using UICanvasType = Briletro.UICanvasManager.CanvasType;
global using UICANVAS_ID = Briletro.UICanvasManager.CanvasType;
global using UI_CANVAS_ID = Briletro.UICanvasManager.CanvasType;
global using UILayer = Briletro.UICanvasManager.CanvasType;
