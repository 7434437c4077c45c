-- 起動スクリプト: GameMain が ScriptManager のコンテナで読み込み、コルーチン boot を開始する.
-- Wait / WaitMs はスケジューラに待ち時間を返して中断し、後のフレームで再開される.
function boot()
	print("script: boot")
	Wait(1)
	print("script: resumed")
end
